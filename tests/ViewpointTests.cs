/*
 * Checks the Viewpoint event providers against ViewpointServer: which handler each fired event
 * reaches, how repeated adds and removes are counted, and when a connection point is held and
 * released. Each test builds providers over one server, fires events by source interface GUID and
 * event name, then reads the handlers' record in received or the server's Advised and References
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Viewpoint;
using Viewpoint.Stubs;
using Xunit;

public class ViewpointTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test starts with a fresh server and an empty
    /// record.
    /// </summary>
    private ViewpointServer server = new ViewpointServer();
    private Guid partition = typeof(IDispPartitionManagerEvents).GUID;
    private List<string> received = new List<string>();

    // The runtime's part: the provider that the _Event interface names, over the COM object.
    private T Provider<T>()
    {
        ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
        // The provider is built with the server as its constructor argument; a provider type
        // without such a constructor makes Activator throw.
        return (T)Activator.CreateInstance(attribute.EventProvider, server);
    }

    private void Got(int status) { received.Add("status " + status); }

    private void GotText(string text) { received.Add("text " + text); }

    [Fact]
    public void EachEventReachesOnlyItsOwnHandler()
    {
        IDispPartitionManagerEvents_Event events = Provider<IDispPartitionManagerEvents_Event>();
        events.add_connectionStatus(s => received.Add("connectionStatus " + s));
        events.add_KeyboardStatus(s => received.Add("KeyboardStatus " + s));
        events.add_Transmit(s => received.Add("Transmit " + s));
        events.add_Receive(s => received.Add("Receive " + s));
        events.add_USMStatus(s => received.Add("USMStatus " + s));
        events.add_PreTransmit(s => received.Add("PreTransmit " + s));
        events.add_PreResponse(s => received.Add("PreResponse " + s));
        server.Fire(partition, "connectionStatus", 1);
        server.Fire(partition, "KeyboardStatus", 2);
        server.Fire(partition, "Transmit", "t");
        server.Fire(partition, "Receive", "r");
        server.Fire(partition, "USMStatus", 3);
        server.Fire(partition, "PreTransmit", "pt");
        server.Fire(partition, "PreResponse", "pr");
        // Each event name reaches only its own handler, in firing order, with its value passed
        // through unchanged.
        Assert.Equal(new[] { "connectionStatus 1", "KeyboardStatus 2", "Transmit t", "Receive r", "USMStatus 3", "PreTransmit pt", "PreResponse pr" }, received);

        _IViewpointSrv3Events_Event srv3 = Provider<_IViewpointSrv3Events_Event>();
        // Providers of two more event sets share the server, and firing by one set's GUID reaches
        // only that set's handlers.
        _IViewpointSrv2Events_Event srv2 = Provider<_IViewpointSrv2Events_Event>();
        received.Clear();
        srv3.add_OnSendUnsolicitedMessageEvent(s => received.Add("Unsolicited " + s));
        srv2.add_OnVPValidateEvent(s => received.Add("Validate " + s));
        srv2.add_OnVPValidateScriptEvent(s => received.Add("ValidateScript " + s));
        server.Fire(typeof(_IViewpointSrv3Events).GUID, "OnSendUnsolicitedMessageEvent", "m");
        server.Fire(typeof(_IViewpointSrv2Events).GUID, "OnVPValidateEvent", "v");
        server.Fire(typeof(_IViewpointSrv2Events).GUID, "OnVPValidateScriptEvent", "s");
        Assert.Equal(new[] { "Unsolicited m", "Validate v", "ValidateScript s" }, received);
    }

    [Fact]
    public void AHandlerAddedTwiceNeedsTwoRemoves()
    {
        IDispPartitionManagerEvents_Event events = Provider<IDispPartitionManagerEvents_Event>();
        events.add_Transmit(GotText);
        events.add_Transmit(GotText);
        // The same method added twice counts as two sinks, so one remove leaves one and "once" is
        // recorded a single time.
        events.remove_Transmit(GotText);
        server.Fire(partition, "Transmit", "once");
        events.remove_Transmit(GotText);
        server.Fire(partition, "Transmit", "never");
        Assert.Equal(new[] { "text once" }, received);
        Assert.Equal(0, server.Advised(partition));
    }

    [Fact]
    public void ThePointIsKeptWhileSinksOfAnyEventRemainAndReleasedAfterTheLast()
    {
        IDispPartitionManagerEvents_Event events = Provider<IDispPartitionManagerEvents_Event>();
        events.add_connectionStatus(Got);
        events.add_Receive(GotText);
        events.remove_connectionStatus(Got);
        // Removing connectionStatus leaves the Receive sink, so the point is still referenced and
        // Receive still fires.
        Assert.NotEqual(0, server.References(partition));
        server.Fire(partition, "Receive", "kept");

        events.remove_Receive(GotText);
        Assert.Equal(0, server.References(partition));

        // Adding a handler after the release must connect again, which the arrival of USMStatus 7
        // shows.
        events.add_USMStatus(Got);
        server.Fire(partition, "USMStatus", 7);
        Assert.Equal(new[] { "text kept", "status 7" }, received);
    }

    [Fact]
    public void DisposeUnadvisesEverySinkLeft()
    {
        _IViewpointSrv2Events_Event events = Provider<_IViewpointSrv2Events_Event>();
        Guid srv2 = typeof(_IViewpointSrv2Events).GUID;
        events.add_OnVPValidateEvent(GotText);
        events.add_OnVPValidateScriptEvent(GotText);
        ((IDisposable)events).Dispose();
        // Dispose alone, with no remove_ calls, must leave no sink advised and no reference held
        // for the set.
        Assert.Equal(0, server.Advised(srv2));
        Assert.Equal(0, server.References(srv2));
    }
}
