/*
 * Declares the callback signatures for trading events. Order, pair, trade and account callbacks
 * each pass the affected object plus an FxMessageType, while the status, rules, text, error and
 * margin-call callbacks pass one value or none. Every delegate is hidden from COM, and each object
 * argument is marshaled as an input-only COM interface.
 */
namespace FxComApiTrader
{
    /// <summary>
    /// ComVisible(false) keeps the delegate type out of the exported COM type library.
    /// MarshalAs(Interface) makes an interop caller hand Order over as an interface pointer, and In
    /// marks both arguments as flowing only from caller to handler.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnOrderMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxOrder Order, [System.Runtime.InteropServices.In] FxComApiTrader.FxMessageType MessageType);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnPairMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxPair Pair, [System.Runtime.InteropServices.In] FxComApiTrader.FxMessageType MessageType);

    /// <summary>
    /// Takes no arguments, so the call signals only that a change happened and carries no data
    /// about it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnRulesChangeEventHandler();

    /// <summary>
    /// Status is an enum passed by value, so unlike the object-carrying callbacks it needs no
    /// interface marshaling.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnStatusChangeEventHandler([System.Runtime.InteropServices.In] FxComApiTrader.FxConnectionStatus Status);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnTextMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxTextMessage Text);

    /// <summary>
    /// Shares the object-plus-FxMessageType shape of the order, pair and account callbacks.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnTradeMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxTrade Trade, [System.Runtime.InteropServices.In] FxComApiTrader.FxMessageType MessageType);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnAccountMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxAccount Account, [System.Runtime.InteropServices.In] FxComApiTrader.FxMessageType MessageType);

    /// <summary>
    /// Like the text-message callback, the error and margin-call callbacks pass no FxMessageType.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnErrorEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxError Error);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void BriraRaTraderApiEvents_OnMarginCallMessageEventHandler([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FxComApiTrader.FxMarginCallMessage Message);
}
