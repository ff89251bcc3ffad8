// Example: subscribes to the three event sets of the Viewpoint server stand-in the way the
// runtime does for a COM object, fires every event, and unsubscribes.
using System;
using System.Runtime.InteropServices;
using Viewpoint;
using Viewpoint.Stubs;

class Program
{
    /// <summary>
    /// One server object backs all three providers below, so the event sets are told apart only by
    /// the GUID of their source interface when an event is fired.
    /// </summary>
    static ViewpointServer server = new ViewpointServer();

    static T Provider<T>()
    {
        // Reads the provider type that the _Event interface names; indexing [0] throws if T
        // carries no ComEventInterfaceAttribute.
        ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
        // The provider is built over the server, as the runtime does for a COM object, and reaches
        // the server's events through it.
        return (T)Activator.CreateInstance(attribute.EventProvider, server);
    }

    static void Fire(Type source, string eventName, object value)
    {
        // The server routes the event by the source interface's GUID and the event name to the
        // sinks advised for that set.
        server.Fire(source.GUID, eventName, value);
    }

    static void Done(Type source, object provider)
    {
        // All handlers are removed before this call, so the printed count shows whether removal
        // unadvised every sink; Dispose then ends the provider.
        Console.WriteLine("{0}: {1} sinks advised after the handlers were removed", source.Name, server.Advised(source.GUID));
        ((IDisposable)provider).Dispose();
    }

    static void Main()
    {
        // source is the events interface whose GUID Fire needs, while the provider is typed by the
        // matching _Event interface.
        Type source = typeof(IDispPartitionManagerEvents);
        IDispPartitionManagerEvents_Event partition = Provider<IDispPartitionManagerEvents_Event>();
        // Each handler is kept in a local so the very delegate that was added can be handed back
        // to its remove_ method.
        IDispPartitionManagerEvents_connectionStatusEventHandler connectionStatus = s => Console.WriteLine("connectionStatus got " + s);
        IDispPartitionManagerEvents_KeyboardStatusEventHandler keyboardStatus = s => Console.WriteLine("KeyboardStatus got " + s);
        IDispPartitionManagerEvents_TransmitEventHandler transmit = s => Console.WriteLine("Transmit got " + s);
        IDispPartitionManagerEvents_ReceiveEventHandler receive = s => Console.WriteLine("Receive got " + s);
        IDispPartitionManagerEvents_USMStatusEventHandler usmStatus = s => Console.WriteLine("USMStatus got " + s);
        IDispPartitionManagerEvents_PreTransmitEventHandler preTransmit = s => Console.WriteLine("PreTransmit got " + s);
        IDispPartitionManagerEvents_PreResponseEventHandler preResponse = s => Console.WriteLine("PreResponse got " + s);
        partition.add_connectionStatus(connectionStatus);
        partition.add_KeyboardStatus(keyboardStatus);
        partition.add_Transmit(transmit);
        partition.add_Receive(receive);
        partition.add_USMStatus(usmStatus);
        partition.add_PreTransmit(preTransmit);
        partition.add_PreResponse(preResponse);
        Fire(source, "connectionStatus", 1);
        Fire(source, "KeyboardStatus", 2);
        Fire(source, "Transmit", "ENTER");
        Fire(source, "Receive", "READY");
        Fire(source, "USMStatus", 3);
        Fire(source, "PreTransmit", "PF1");
        Fire(source, "PreResponse", "OK");
        partition.remove_connectionStatus(connectionStatus);
        partition.remove_KeyboardStatus(keyboardStatus);
        partition.remove_Transmit(transmit);
        partition.remove_Receive(receive);
        partition.remove_USMStatus(usmStatus);
        partition.remove_PreTransmit(preTransmit);
        partition.remove_PreResponse(preResponse);
        Done(source, partition);

        // The same server serves the next event set, and a new provider is made for it because
        // each _Event interface names its own provider.
        source = typeof(_IViewpointSrv3Events);
        _IViewpointSrv3Events_Event srv3 = Provider<_IViewpointSrv3Events_Event>();
        _IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler unsolicited = s => Console.WriteLine("OnSendUnsolicitedMessageEvent got " + s);
        srv3.add_OnSendUnsolicitedMessageEvent(unsolicited);
        Fire(source, "OnSendUnsolicitedMessageEvent", "Line 3 is busy");
        srv3.remove_OnSendUnsolicitedMessageEvent(unsolicited);
        Done(source, srv3);

        source = typeof(_IViewpointSrv2Events);
        _IViewpointSrv2Events_Event srv2 = Provider<_IViewpointSrv2Events_Event>();
        _IViewpointSrv2Events_OnVPValidateEventEventHandler validate = s => Console.WriteLine("OnVPValidateEvent got " + s);
        _IViewpointSrv2Events_OnVPValidateScriptEventEventHandler validateScript = s => Console.WriteLine("OnVPValidateScriptEvent got " + s);
        srv2.add_OnVPValidateEvent(validate);
        srv2.add_OnVPValidateScriptEvent(validateScript);
        Fire(source, "OnVPValidateEvent", "PNR ABC123");
        Fire(source, "OnVPValidateScriptEvent", "script.vps");
        srv2.remove_OnVPValidateEvent(validate);
        srv2.remove_OnVPValidateScriptEvent(validateScript);
        Done(source, srv2);
    }
}
