// The start: does the runtime's part over the stand-in server in stubs/. It creates the event
// provider from BriraRaTraderApiEvents_Event's [ComEventInterface], subscribes one handler to each
// of the nine events, then has the stand-in send what each line of standard input names.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using FxComApiTrader;
using FxComApiTrader.Stubs;

// Holds the advised sinks; Send on it reaches every sink that the provider's event adds have
// advised.
TraderApiStandIn server = new TraderApiStandIn();
// The attribute on the event interface names the provider class, which is internal, so it is
// reached only through its Type and created over the server by Activator.
Type providerType = typeof(BriraRaTraderApiEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
BriraRaTraderApiEvents_Event events = (BriraRaTraderApiEvents_Event)Activator.CreateInstance(providerType, server);

// The keys must equal the event names: the loop below finds each event by its key, and remove
// looks up the same delegate instance by name, since only that instance undoes the add.
Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>
{
    ["OnPairMessage"] = new BriraRaTraderApiEvents_OnPairMessageEventHandler((p, t) => Console.WriteLine($"OnPairMessage {p} {t}")),
    ["OnAccountMessage"] = new BriraRaTraderApiEvents_OnAccountMessageEventHandler((a, t) => Console.WriteLine($"OnAccountMessage {a} {t}")),
    ["OnOrderMessage"] = new BriraRaTraderApiEvents_OnOrderMessageEventHandler((o, t) => Console.WriteLine($"OnOrderMessage {o} {t}")),
    ["OnTradeMessage"] = new BriraRaTraderApiEvents_OnTradeMessageEventHandler((o, t) => Console.WriteLine($"OnTradeMessage {o} {t}")),
    ["OnRulesChange"] = new BriraRaTraderApiEvents_OnRulesChangeEventHandler(() => Console.WriteLine("OnRulesChange")),
    ["OnError"] = new BriraRaTraderApiEvents_OnErrorEventHandler(e => Console.WriteLine($"OnError {e}")),
    ["OnTextMessage"] = new BriraRaTraderApiEvents_OnTextMessageEventHandler(m => Console.WriteLine($"OnTextMessage {m}")),
    ["OnMarginCallMessage"] = new BriraRaTraderApiEvents_OnMarginCallMessageEventHandler(m => Console.WriteLine($"OnMarginCallMessage {m}")),
    ["OnStatusChange"] = new BriraRaTraderApiEvents_OnStatusChangeEventHandler(s => Console.WriteLine($"OnStatusChange {s}")),
};
// Each add made through reflection advises one sink on the server, so nine are advised once the
// loop ends.
foreach (KeyValuePair<string, Delegate> handler in handlers)
    typeof(BriraRaTraderApiEvents_Event).GetEvent(handler.Key).AddEventHandler(events, handler.Value);

string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries drops empty pieces, so extra spaces are allowed, and a blank line yields
    // no words and is skipped.
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0)
        continue;
    try
    {
        switch (w[0])
        {
            // For example, "OnPairMessage EUR/USD mt_Add" prints "OnPairMessage EUR/USD mt_Add"
            // through the handler added above; a missing word or an unknown enum name throws and
            // is reported below.
            case "OnPairMessage": server.Send(s => s.OnPairMessage(new TraderApiObject(w[1]), Enum.Parse<FxMessageType>(w[2]))); break;
            case "OnAccountMessage": server.Send(s => s.OnAccountMessage(new TraderApiObject(w[1]), Enum.Parse<FxMessageType>(w[2]))); break;
            case "OnOrderMessage": server.Send(s => s.OnOrderMessage(new TraderApiObject(w[1]), Enum.Parse<FxMessageType>(w[2]))); break;
            case "OnTradeMessage": server.Send(s => s.OnTradeMessage(new TraderApiObject(w[1]), Enum.Parse<FxMessageType>(w[2]))); break;
            case "OnRulesChange": server.Send(s => s.OnRulesChange()); break;
            case "OnError": server.Send(s => s.OnError(new TraderApiObject(w[1]))); break;
            case "OnTextMessage": server.Send(s => s.OnTextMessage(new TraderApiObject(w[1]))); break;
            case "OnMarginCallMessage": server.Send(s => s.OnMarginCallMessage(new TraderApiObject(w[1]))); break;
            case "OnStatusChange": server.Send(s => s.OnStatusChange(Enum.Parse<FxConnectionStatus>(w[1]))); break;
            // "remove OnError" removes the sink for that handler and prints advised: 8 after the
            // nine adds.
            case "remove":
                typeof(BriraRaTraderApiEvents_Event).GetEvent(w[1]).RemoveEventHandler(events, handlers[w[1]]);
                Console.WriteLine("advised: " + server.Advised);
                break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }
    catch (Exception e)
    {
        // AddEventHandler and RemoveEventHandler call the accessors by reflection, which wraps
        // anything they throw in a TargetInvocationException; the inner exception carries the
        // useful message.
        Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
    }
}
((IDisposable)events).Dispose();
// Dispose unadvises every sink the provider holds, so this prints advised: 0.
Console.WriteLine("advised: " + server.Advised);
