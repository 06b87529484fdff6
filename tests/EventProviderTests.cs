/*
 * Creates the event provider over TraderApiStandIn, adds and removes handlers, drives
 * notifications with Send, and checks what the handlers recorded and how many sinks the server
 * holds. Advised counts one sink for each add still in force, which is how the tests see each add
 * and remove reach the server.
 */
namespace FxComApiTrader.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using FxComApiTrader.Stubs;
    using Xunit;

    public class EventProviderTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test starts with an
        /// empty server and an empty record.
        /// </summary>
        private readonly TraderApiStandIn m_Server = new TraderApiStandIn();
        /// <summary>
        /// Handlers append here in call order; the assertions compare whole sequences, so both the
        /// order and the number of entries matter.
        /// </summary>
        private readonly List<string> m_Received = new List<string>();

        /// <summary>
        /// Creates the event provider over a server object as the runtime does, from the event
        /// interface's [ComEventInterface].
        /// </summary>
        private static BriraRaTraderApiEvents_Event CreateProvider(object server)
        {
            Type providerType = typeof(BriraRaTraderApiEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            // DoNotWrapExceptions lets an exception from the constructor surface as itself rather
            // than inside a TargetInvocationException, which the last test relies on; the binding
            // flags need a public instance constructor taking the server.
            return (BriraRaTraderApiEvents_Event)Activator.CreateInstance(providerType, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, new[] { server }, null);
        }

        [Fact]
        public void EachNotificationReachesOnlyItsOwnHandler()
        {
            BriraRaTraderApiEvents_Event events = CreateProvider(this.m_Server);
            events.OnPairMessage += (p, t) => this.m_Received.Add($"pair {p} {t}");
            events.OnAccountMessage += (a, t) => this.m_Received.Add($"account {a} {t}");
            events.OnOrderMessage += (o, t) => this.m_Received.Add($"order {o} {t}");
            events.OnTradeMessage += (o, t) => this.m_Received.Add($"trade {o} {t}");
            events.OnRulesChange += () => this.m_Received.Add("rules");
            events.OnError += e => this.m_Received.Add($"error {e}");
            events.OnTextMessage += m => this.m_Received.Add($"text {m}");
            events.OnMarginCallMessage += m => this.m_Received.Add($"margin {m}");
            events.OnStatusChange += s => this.m_Received.Add($"status {s}");

            // Every Send reaches all nine advised sinks, yet the expected record holds exactly one
            // entry per Send, in send order.
            this.m_Server.Send(s => s.OnPairMessage(new TraderApiObject("EUR/USD"), FxMessageType.mt_Add));
            this.m_Server.Send(s => s.OnAccountMessage(new TraderApiObject("A1"), FxMessageType.mt_Update));
            this.m_Server.Send(s => s.OnOrderMessage(new TraderApiObject("O1"), FxMessageType.mt_Delete));
            this.m_Server.Send(s => s.OnTradeMessage(new TraderApiObject("T1"), FxMessageType.mt_Update));
            this.m_Server.Send(s => s.OnRulesChange());
            this.m_Server.Send(s => s.OnError(new TraderApiObject("E1")));
            this.m_Server.Send(s => s.OnTextMessage(new TraderApiObject("M1")));
            this.m_Server.Send(s => s.OnMarginCallMessage(new TraderApiObject("C1")));
            this.m_Server.Send(s => s.OnStatusChange(FxConnectionStatus.cs_LoadingData));

            // Each entry shows the object's id, which is what TraderApiObject.ToString returns,
            // and the enum member's name.
            Assert.Equal(new[] { "pair EUR/USD mt_Add", "account A1 mt_Update", "order O1 mt_Delete", "trade T1 mt_Update", "rules", "error E1", "text M1", "margin C1", "status cs_LoadingData" }, this.m_Received);
        }

        [Fact]
        public void RemoveUndoesOneAddAndIgnoresHandlersNeverAdded()
        {
            BriraRaTraderApiEvents_Event events = CreateProvider(this.m_Server);
            BriraRaTraderApiEvents_OnPairMessageEventHandler handler = (p, t) => this.m_Received.Add($"pair {p}");
            // Removing before anything was added must neither throw nor advise; the count of 3
            // below shows it left no sink behind.
            events.OnPairMessage -= handler;
            // Another sink stays advised, so no remove here releases the connection point.
            events.OnRulesChange += () => this.m_Received.Add("rules");
            // Adding one delegate twice advises two sinks, so P1 is recorded twice.
            events.OnPairMessage += handler;
            events.OnPairMessage += handler;
            Assert.Equal(3, this.m_Server.Advised);
            this.m_Server.Send(s => s.OnPairMessage(new TraderApiObject("P1"), FxMessageType.mt_Add));
            Assert.Equal(new[] { "pair P1", "pair P1" }, this.m_Received);

            // Each lambda here is a new delegate that was never added, so no sink matches and the
            // count stays 3, also for OnStatusChange, which has no sink at all.
            events.OnPairMessage -= (p, t) => this.m_Received.Add("never added");
            events.OnStatusChange -= s => this.m_Received.Add("never added");
            Assert.Equal(3, this.m_Server.Advised);

            // Removes only one of the two sinks for handler, so the count drops from 3 to 2 and P2
            // is recorded once.
            events.OnPairMessage -= handler;
            Assert.Equal(2, this.m_Server.Advised);
            this.m_Received.Clear();
            this.m_Server.Send(s => s.OnPairMessage(new TraderApiObject("P2"), FxMessageType.mt_Add));
            Assert.Equal(new[] { "pair P2" }, this.m_Received);
        }

        [Fact]
        public void DisposeUnadvisesEverySink()
        {
            BriraRaTraderApiEvents_Event events = CreateProvider(this.m_Server);
            events.OnPairMessage += (p, t) => this.m_Received.Add("pair");
            events.OnStatusChange += s => this.m_Received.Add("status");
            // A second handler on the same event advises a third sink, and Dispose must unadvise
            // that one too.
            events.OnStatusChange += s => this.m_Received.Add("status");

            ((IDisposable)events).Dispose();

            Assert.Equal(0, this.m_Server.Advised);
            // With no sink left, these sends reach no handler.
            this.m_Server.Send(s => s.OnPairMessage(new TraderApiObject("P1"), FxMessageType.mt_Add));
            this.m_Server.Send(s => s.OnStatusChange(FxConnectionStatus.cs_Offline));
            Assert.Empty(this.m_Received);
        }

        [Fact]
        public void ProviderOverAnObjectThatIsNoConnectionPointContainerFailsAtConstruction()
        {
            // A plain object is no connection point container, and the provider rejects it while
            // it is being constructed.
            Assert.Throws<InvalidCastException>(() => CreateProvider(new object()));
        }
    }
}
