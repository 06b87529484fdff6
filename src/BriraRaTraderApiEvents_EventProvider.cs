namespace FxComApiTrader
{
    using System;

    internal sealed partial class BriraRaTraderApiEvents_EventProvider
    {
        /// <summary>
        /// The cleanup that Dispose runs: unadvises every listed sink by its cookie, releases the
        /// connection point and clears it and the list. Like any finalization cleanup it lets no
        /// exception out.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < tmpCount; i++)
                    {
                        BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
