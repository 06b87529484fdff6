// A plain stand-in for the trader API's COM server, which this machine does not have (there is no
// COM here). It plays the server's connection point container with its one connection point for
// BriraRaTraderApiEvents, keeps the advised sinks, and sends them the server's notifications.
namespace FxComApiTrader.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public sealed class TraderApiStandIn : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// CONNECT_E_NOCONNECTION: no connection point for that IID, or no connection for that cookie.
        /// </summary>
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private readonly Dictionary<int, BriraRaTraderApiEvents> m_Sinks = new Dictionary<int, BriraRaTraderApiEvents>();
        private int m_LastCookie;

        /// <summary>
        /// How many sinks are advised.
        /// </summary>
        public int Advised => this.m_Sinks.Count;

        /// <summary>
        /// The server's part: sends one notification to every advised sink.
        /// </summary>
        public void Send(Action<BriraRaTraderApiEvents> notification)
        {
            foreach (BriraRaTraderApiEvents sink in new List<BriraRaTraderApiEvents>(this.m_Sinks.Values))
                notification(sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(BriraRaTraderApiEvents).GUID)
                throw new COMException("no connection point for " + riid, CONNECT_E_NOCONNECTION);
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++this.m_LastCookie;
            this.m_Sinks.Add(pdwCookie, (BriraRaTraderApiEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!this.m_Sinks.Remove(dwCookie))
                throw new COMException("no connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }

    /// <summary>
    /// One of the server's objects that the notifications carry; it stands for the id it was given.
    /// </summary>
    public sealed class TraderApiObject : FxPair, FxOrder, FxTrade, FxAccount, FxError, FxTextMessage, FxMarginCallMessage
    {
        private readonly string m_Id;

        public TraderApiObject(string id)
        {
            this.m_Id = id;
        }

        public override string ToString() => this.m_Id;
    }
}
