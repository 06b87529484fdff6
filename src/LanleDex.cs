namespace FxComApiTrader {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Exposes event members.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class BriraRaTraderApiEvents_SinkHelper : BriraRaTraderApiEvents {
        
        #region EventHandler, Advice/Unadvise members
        
        /// <summary>
        /// The delegate to be invoked by the Connection Point on event notification.
        /// </summary>
        public BriraRaTraderApiEvents_OnPairMessageEventHandler m_OnPairMessageDelegate;
        
        /// <summary>
        /// Each of these fields holds the handler for one notification. The event provider sets
        /// only one of them on each sink, and null means no subscriber.
        /// </summary>
        public BriraRaTraderApiEvents_OnAccountMessageEventHandler m_OnAccountMessageDelegate;
        
        public BriraRaTraderApiEvents_OnOrderMessageEventHandler m_OnOrderMessageDelegate;
        
        public BriraRaTraderApiEvents_OnTradeMessageEventHandler m_OnTradeMessageDelegate;
        
        public BriraRaTraderApiEvents_OnRulesChangeEventHandler m_OnRulesChangeDelegate;
        
        public BriraRaTraderApiEvents_OnErrorEventHandler m_OnErrorDelegate;
        
        public BriraRaTraderApiEvents_OnTextMessageEventHandler m_OnTextMessageDelegate;
        
        public BriraRaTraderApiEvents_OnMarginCallMessageEventHandler m_OnMarginCallMessageDelegate;
        
        public BriraRaTraderApiEvents_OnStatusChangeEventHandler m_OnStatusChangeDelegate;
        
        /// <summary>
        /// A cookie for unadvising.
        /// </summary>
        public int m_dwCookie;
        
        #endregion
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnPairMessage(FxPair Pair, FxMessageType MessageType) {
            // The field is read twice, once for the test and once for the call, so a handler
            // cleared on another thread in between could still fault; copying it to a local first
            // would close that gap.
            if ((this.m_OnPairMessageDelegate != null)) {
                this.m_OnPairMessageDelegate(Pair, MessageType);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnAccountMessage(FxAccount Account, FxMessageType MessageType) {
            if ((this.m_OnAccountMessageDelegate != null)) {
                this.m_OnAccountMessageDelegate(Account, MessageType);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnOrderMessage(FxOrder Order, FxMessageType MessageType) {
            if ((this.m_OnOrderMessageDelegate != null)) {
                this.m_OnOrderMessageDelegate(Order, MessageType);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnTradeMessage(FxTrade Trade, FxMessageType MessageType) {
            if ((this.m_OnTradeMessageDelegate != null)) {
                this.m_OnTradeMessageDelegate(Trade, MessageType);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnRulesChange() {
            // OnRulesChange carries no arguments, so handlers must query the lists again to learn
            // what changed.
            if ((this.m_OnRulesChangeDelegate != null)) {
                this.m_OnRulesChangeDelegate();
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnError(FxError Error) {
            if ((this.m_OnErrorDelegate != null)) {
                this.m_OnErrorDelegate(Error);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnTextMessage(FxTextMessage Text) {
            if ((this.m_OnTextMessageDelegate != null)) {
                this.m_OnTextMessageDelegate(Text);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnMarginCallMessage(FxMarginCallMessage Message) {
            if ((this.m_OnMarginCallMessageDelegate != null)) {
                this.m_OnMarginCallMessageDelegate(Message);
            }
        }
        
        /// <summary>
        /// Raised when the event is fired from BriraRaTraderApiEvents to be forwarded to client.
        /// </summary>
        public void OnStatusChange(FxConnectionStatus Status) {
            if ((this.m_OnStatusChangeDelegate != null)) {
                this.m_OnStatusChangeDelegate(Status);
            }
        }
        
        #region Constructor
        /// <summary>
        /// Every delegate starts null, so a notification with no subscriber falls through its guard
        /// and is dropped rather than raising a NullReferenceException inside the COM callback.
        /// </summary>
        internal BriraRaTraderApiEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnPairMessageDelegate = null;
            this.m_OnAccountMessageDelegate = null;
            this.m_OnOrderMessageDelegate = null;
            this.m_OnTradeMessageDelegate = null;
            this.m_OnRulesChangeDelegate = null;
            this.m_OnErrorDelegate = null;
            this.m_OnTextMessageDelegate = null;
            this.m_OnMarginCallMessageDelegate = null;
            this.m_OnStatusChangeDelegate = null;
        }
        #endregion
    }
    
    /// <summary>
    /// Implements the FxAccountList class.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D4041B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FxAccountListClass : BriraRaAccountList, FxAccountList {
        
        /// <summary>
        /// Member from BriraRaAccountList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern FxAccount get_AccountById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    /// <summary>
    /// The numeric values of these enums cross the COM boundary as plain ints, so they must match
    /// the type library exactly; renumbering or reordering a member would make the service's values
    /// map to the wrong names.
    /// </summary>
    [Guid("B9B7019C-2600-4675-9A8B-148212D40432")]
    public enum FxAccountType : int {
        
        /// <summary>
        /// Dealer is 0, so an account type field never filled in reads as dealer.
        /// </summary>
        at_Dealer = 0,
        
        at_Clearing = 1,
        
        at_Bank = 2,
        
        at_Trade = 3,
        
        at_Test = 4,
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40430")]
    public enum FxBuySell : int {
        
        /// <summary>
        /// Buy is 0 and Sell is 1; the service sends these exact ints.
        /// </summary>
        bs_Buy = 0,
        
        bs_Sell = 1,
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40436")]
    public enum FxConnectionStatus : int {
        
        /// <summary>
        /// Offline is 0, so a status field never set since construction reads as offline.
        /// </summary>
        cs_Offline = 0,
        
        cs_Online = 1,
        
        cs_LoadingData = 2,
        
        cs_WaitingForConnection = 3,
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40435")]
    public enum FxErrorType : int {
        
        /// <summary>
        /// Unknown is 0 and is the value seen when the service supplies no more specific category.
        /// </summary>
        et_Unknown = 0,
        
        et_Connection = 1,
        
        et_DataConvert = 2,
        
        et_DataNotFound = 3,
        
        et_Restricted = 4,
        
        et_Parameter = 5,
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D4043A")]
    public enum FxGroupMode : int {
        
        /// <summary>
        /// Individual is 1 and Both is 2, so Both is its own value and is not Group combined with
        /// Individual as flags.
        /// </summary>
        gm_Group = 0,
        
        gm_Individual = 1,
        
        gm_Both = 2,
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40431")]
    public enum FxLogic : int {
        
        /// <summary>
        /// The order is unusual: True is 0 and False is 1, so a value cast from a bool or tested
        /// against zero reads the wrong way round.
        /// </summary>
        lg_True = 0,
        
        lg_False = 1,
        
        lg_Unknown = 2,
    }
    
    /// <summary>
    /// Implements the FxLotList class.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D40421")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FxLotListClass : BriraRaLotList, FxLotList {
        
        /// <summary>
        /// Member from BriraRaLotList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(203)]
        public virtual extern void Update([In()] [MarshalAs(UnmanagedType.BStr)] string AccountId, [In()] int LotCount, [In()] int MaxLotCount);
        
        /// <summary>
        /// Member from BriraRaLotList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(204)]
        public virtual extern void Delete([In()] int Index);
    }
    
    /// <summary>
    /// Every per-item notification pairs its object with one of these values, so a handler decides
    /// from it whether to insert, replace or remove its cached copy.
    /// </summary>
    [Guid("B9B7019C-2600-4675-9A8B-148212D40437")]
    public enum FxMessageType : int {
        
        /// <summary>
        /// Add, Update and Delete are 0, 1 and 2; an unrecognised value should be ignored instead
        /// of being treated as one of these.
        /// </summary>
        mt_Add = 0,
        
        mt_Update = 1,
        
        mt_Delete = 2,
    }
    
    /// <summary>
    /// Implements the FxOrderList class.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D4041C")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FxOrderListClass : BriraRaOrderList, FxOrderList {
        
        /// <summary>
        /// Member from BriraRaOrderList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern FxOrder get_OrderById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40433")]
    public enum FxOrderType : int {
        
        /// <summary>
        /// The order types run from 0 to 13; the failure kinds sit at 10 to 13, after the live
        /// types, so new values must not shift the existing numbers.
        /// </summary>
        ot_Init = 0,
        
        ot_RejectInit = 1,
        
        ot_Close = 2,
        
        ot_RejectClose = 3,
        
        ot_EntryStop = 4,
        
        ot_EntryLimit = 5,
        
        ot_Stop = 6,
        
        ot_Limit = 7,
        
        ot_Margin = 8,
        
        ot_MinEquity = 9,
        
        ot_InitFailed = 10,
        
        ot_EntryFailed = 11,
        
        ot_StopFailed = 12,
        
        ot_LimitFailed = 13,
    }
    
    /// <summary>
    /// Implements the FxPairList class.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D4041A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FxPairListClass : BriraRaPairList, FxPairList {
        
        /// <summary>
        /// Member from BriraRaPairList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern FxPair get_PairById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    [Guid("B9B7019C-2600-4675-9A8B-148212D40438")]
    public enum FxStopLimit : int {
        
        /// <summary>
        /// Stop is 0 and Limit is 1, matching the order of ot_Stop and ot_Limit within FxOrderType.
        /// </summary>
        sl_Stop = 0,
        
        sl_Limit = 1,
    }
    
    /// <summary>
    /// Implements the FxTradeList class.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D4041D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class FxTradeListClass : BriraRaTradeList, FxTradeList {
        
        /// <summary>
        /// Member from BriraRaTradeList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern FxTrade get_TradeById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    /// <summary>
    /// The server's outgoing event interface, which each sink implements. The event provider's
    /// Init asks the server for the connection point by its IID.
    /// </summary>
    [ComImport()]
    [Guid("B9B7019C-2600-4675-9A8B-148212D40402")]
    public interface BriraRaTraderApiEvents {
        
        void OnPairMessage(FxPair Pair, FxMessageType MessageType);
        
        void OnAccountMessage(FxAccount Account, FxMessageType MessageType);
        
        void OnOrderMessage(FxOrder Order, FxMessageType MessageType);
        
        void OnTradeMessage(FxTrade Trade, FxMessageType MessageType);
        
        void OnRulesChange();
        
        void OnError(FxError Error);
        
        void OnTextMessage(FxTextMessage Text);
        
        void OnMarginCallMessage(FxMarginCallMessage Message);
        
        void OnStatusChange(FxConnectionStatus Status);
    }
    
    /// <summary>
    /// The nine notifications as .NET events. The runtime finds the event provider through this
    /// attribute and creates it over the server object.
    /// </summary>
    [ComEventInterface(typeof(BriraRaTraderApiEvents), typeof(BriraRaTraderApiEvents_EventProvider))]
    [ComVisible(false)]
    public interface BriraRaTraderApiEvents_Event {
        
        event BriraRaTraderApiEvents_OnPairMessageEventHandler OnPairMessage;
        
        event BriraRaTraderApiEvents_OnAccountMessageEventHandler OnAccountMessage;
        
        event BriraRaTraderApiEvents_OnOrderMessageEventHandler OnOrderMessage;
        
        event BriraRaTraderApiEvents_OnTradeMessageEventHandler OnTradeMessage;
        
        event BriraRaTraderApiEvents_OnRulesChangeEventHandler OnRulesChange;
        
        event BriraRaTraderApiEvents_OnErrorEventHandler OnError;
        
        event BriraRaTraderApiEvents_OnTextMessageEventHandler OnTextMessage;
        
        event BriraRaTraderApiEvents_OnMarginCallMessageEventHandler OnMarginCallMessage;
        
        event BriraRaTraderApiEvents_OnStatusChangeEventHandler OnStatusChange;
    }
    
    /// <summary>
    /// The server's objects that the notifications carry; no member of them is called here.
    /// </summary>
    public interface FxPair {
    }
    
    public interface FxOrder {
    }
    
    public interface FxTrade {
    }
    
    public interface FxAccount {
    }
    
    public interface FxError {
    }
    
    public interface FxTextMessage {
    }
    
    public interface FxMarginCallMessage {
    }
    
    /// <summary>
    /// The interfaces that the list coclasses implement. Each BriraRa...List holds the members,
    /// with the DispIds that the coclass repeats, and each Fx...List extends it.
    /// </summary>
    public interface BriraRaAccountList {
        
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FxAccount get_AccountById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    public interface FxAccountList : BriraRaAccountList {
    }
    
    public interface BriraRaOrderList {
        
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FxOrder get_OrderById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    public interface FxOrderList : BriraRaOrderList {
    }
    
    public interface BriraRaPairList {
        
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FxPair get_PairById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    public interface FxPairList : BriraRaPairList {
    }
    
    public interface BriraRaTradeList {
        
        [DispId(302)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FxTrade get_TradeById([In()] [MarshalAs(UnmanagedType.BStr)] string Id);
    }
    
    public interface FxTradeList : BriraRaTradeList {
    }
    
    public interface BriraRaLotList {
        
        [DispId(203)]
        void Update([In()] [MarshalAs(UnmanagedType.BStr)] string AccountId, [In()] int LotCount, [In()] int MaxLotCount);
        
        [DispId(204)]
        void Delete([In()] int Index);
    }
    
    public interface FxLotList : BriraRaLotList {
    }
}
