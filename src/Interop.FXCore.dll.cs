/*
 * Bridges a COM object's outgoing event interface to ordinary .NET events through the COM
 * connection-point protocol. The provider wraps an object that must be a connection-point
 * container. On the first subscription it looks up the connection point for the event interface.
 * Each add creates a fresh sink helper, advises it to that connection point, and keeps the helper,
 * its cookie and its handler in one shared list; each remove finds the helper holding that
 * handler, unadvises its cookie and drops it. All accessors lock the provider instance, and when
 * the last helper is removed the connection point is released, so a later add starts over.
 */
namespace FxComApiTrader
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class BriraRaTraderApiEvents_EventProvider : BriraRaTraderApiEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared here. Init queries it again whenever the
        /// connection point has been released, so it must stay usable for the provider's lifetime.
        /// </summary>
        IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers currently advised, one per successful add across all nine events, in
        /// subscription order. It is null before the first add and again after the last remove, in
        /// step with m_ConnectionPoint.
        /// </summary>
        System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface. Null means no sinks are advised and the next
        /// add must run Init first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Lazily resolves the connection point and starts an empty helper list. It is called only
        /// from add accessors, while the lock is held and m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            // Interface ID of the outgoing event interface, the one the sinks answer to.
            Guid tmpIID = typeof(BriraRaTraderApiEvents).GUID;
            // The ComTypes declaration turns a failing HRESULT, such as the container not exposing
            // this interface, into an exception. The fields then stay null and the subscribing add
            // throws, so the next add tries the lookup again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            // Assigned only after the lookup succeeds, so a throw above leaves both fields null
            // rather than half set.
            m_ConnectionPoint = tmpConnectionPoint;
            // A new list each time, so helpers from an earlier subscription cycle are never mixed
            // in; the last remove of that cycle already set the old list to null.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscriptions for pair messages. Every event below repeats this add and remove pattern,
        /// differing only in which delegate field of the helper is set and matched.
        /// </summary>
        public event BriraRaTraderApiEvents_OnPairMessageEventHandler OnPairMessage
        {
            add
            {
                // Locks on the provider object itself, the same lock used by every accessor of
                // every event. Adds and removes on different events therefore cannot interleave
                // their updates to the list and connection point, and any other code locking this
                // instance contends with them.
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Runs on the first add, or the first add after the last handler was removed.
                    // It resolves the connection point and creates the list.
                    if (m_ConnectionPoint == null)
                        Init();
                    // One helper per handler, even when the same handler is added twice. Each
                    // helper becomes a separate COM sink with its own cookie.
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    // Registers the helper with the COM source, which from then on calls it when
                    // events fire. The returned cookie is the only handle Unadvise accepts. If
                    // Advise throws, nothing is added to the list and the finally block still
                    // releases the lock.
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    // Kept on the helper so remove can later unadvise exactly this sink.
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    // Only this event's field is assigned. Remove matches helpers by this field
                    // alone, so each helper serves one event.
                    tmpSinkHelper.m_OnPairMessageDelegate = value;
                    // Added only after Advise succeeded, so every list entry carries a valid
                    // cookie.
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    // Inside finally, so an exception from Init or Advise cannot leave the
                    // provider locked.
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Removes one registration of the handler: the first helper, in subscription order,
            // whose pair-message delegate equals value. Removing a handler that was never added,
            // or removing when nothing is subscribed, changes nothing.
            remove
            {
                // Same lock as add, so the scan below sees a stable list.
                System.Threading.Monitor.Enter(this);
                try
                {
                    // The list is null when nothing has been subscribed or everything was removed.
                    // In that case there is nothing to unadvise.
                    if (m_aEventSinkHelpers != null)
                    {
                        // Count is captured before any removal. The loop breaks right after a
                        // removal, so this stale bound never indexes past the end. The same count
                        // decides below whether the removed helper was the last one.
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Delegate Equals compares target object and method, and whole
                            // invocation lists for multicast delegates. A handler equal to the one
                            // added therefore matches even if it is a different delegate instance.
                            // A helper whose field is null is skipped by the first test.
                            if ((tmpSinkHelper.m_OnPairMessageDelegate != null) && (tmpSinkHelper.m_OnPairMessageDelegate.Equals(value)))
                            {
                                // Dropped from the list before Unadvise. If Unadvise throws, the
                                // helper is already gone, and the exception reaches the caller
                                // after the lock is released.
                                m_aEventSinkHelpers.RemoveAt(i);
                                // Tells the COM source to stop calling this sink, using the cookie
                                // saved by add.
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // tmpCount is the size before removal, so a value of 1 means the
                                // list is now empty. Example: adding OnError, OnTradeMessage and
                                // the same OnError handler again gives three helpers. Removing
                                // OnTradeMessage sees 3 and keeps the connection point. Removing
                                // OnError twice sees 2 and then 1, and only that last removal
                                // releases it.
                                if (tmpCount <= 1)
                                {
                                    // Decrements the runtime callable wrapper's reference count
                                    // for the connection point once no sinks remain on it.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    // Both fields return to their initial null state, so the next
                                    // add on any event runs Init again and builds a new list.
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops after one match, so a handler added twice needs two
                                // removes. Stopping also means the loop never reads the indices
                                // shifted by RemoveAt.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Account-message subscriptions, handled exactly like OnPairMessage but through the
        /// helper's account-message delegate field.
        /// </summary>
        public event BriraRaTraderApiEvents_OnAccountMessageEventHandler OnAccountMessage
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnAccountMessageDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnAccountMessageDelegate != null) && (tmpSinkHelper.m_OnAccountMessageDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Order-message subscriptions, following the same add and remove pattern with the
        /// order-message delegate field. An add here shares the one connection point and list with
        /// every other event.
        /// </summary>
        public event BriraRaTraderApiEvents_OnOrderMessageEventHandler OnOrderMessage
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnOrderMessageDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnOrderMessageDelegate != null) && (tmpSinkHelper.m_OnOrderMessageDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Trade-message subscriptions. Removing one here releases the shared connection point only
        /// if it was the last helper of any event.
        /// </summary>
        public event BriraRaTraderApiEvents_OnTradeMessageEventHandler OnTradeMessage
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnTradeMessageDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnTradeMessageDelegate != null) && (tmpSinkHelper.m_OnTradeMessageDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Rules-change subscriptions, matched on the rules-change delegate field alone. Removing a
        /// handler here does not affect the same handler instance registered under a different
        /// event.
        /// </summary>
        public event BriraRaTraderApiEvents_OnRulesChangeEventHandler OnRulesChange
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnRulesChangeDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnRulesChangeDelegate != null) && (tmpSinkHelper.m_OnRulesChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Error subscriptions, same pattern. An add that fails in Init or Advise throws to the
        /// subscriber and leaves the list unchanged.
        /// </summary>
        public event BriraRaTraderApiEvents_OnErrorEventHandler OnError
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnErrorDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnErrorDelegate != null) && (tmpSinkHelper.m_OnErrorDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Text-message subscriptions, using the helper's text-message delegate field.
        /// </summary>
        public event BriraRaTraderApiEvents_OnTextMessageEventHandler OnTextMessage
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnTextMessageDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnTextMessageDelegate != null) && (tmpSinkHelper.m_OnTextMessageDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Margin-call subscriptions, using the helper's margin-call delegate field.
        /// </summary>
        public event BriraRaTraderApiEvents_OnMarginCallMessageEventHandler OnMarginCallMessage
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnMarginCallMessageDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnMarginCallMessageDelegate != null) && (tmpSinkHelper.m_OnMarginCallMessageDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }


        /// <summary>
        /// Status-change subscriptions, the last of the nine events that share the connection
        /// point, lock and helper list.
        /// </summary>
        public event BriraRaTraderApiEvents_OnStatusChangeEventHandler OnStatusChange
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = new BriraRaTraderApiEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                    tmpSinkHelper.m_dwCookie = tmpCookie;
                    tmpSinkHelper.m_OnStatusChangeDelegate = value;
                    m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int tmpCount = m_aEventSinkHelpers.Count;
                        for (int i = 0; i < tmpCount; i++)
                        {
                            BriraRaTraderApiEvents_SinkHelper tmpSinkHelper = (BriraRaTraderApiEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if ((tmpSinkHelper.m_OnStatusChangeDelegate != null) && (tmpSinkHelper.m_OnStatusChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if (tmpCount <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Stores the event source without contacting it. No connection-point call happens until
        /// the first add.
        /// </summary>
        public BriraRaTraderApiEvents_EventProvider(object aContainer)
        {
            // For a COM object this cast queries for the container interface and throws
            // InvalidCastException if it is absent, so construction fails rather than the first
            // subscription.
            m_ConnectionPointContainer = (IConnectionPointContainer)aContainer;
        }

        /// <summary>
        /// Does not take the lock or touch the helper list itself. All of its work runs through
        /// Finalize, followed by suppressing finalization.
        /// </summary>
        public void Dispose()
        {
            // Called directly as an ordinary method of this provider, so it runs on the disposing
            // thread at the moment Dispose is called.
            Finalize();
            // The provider has no destructor, so the garbage collector never runs that cleanup
            // itself; this call only follows the usual dispose pattern.
            GC.SuppressFinalize(this);
        }
    }

}
