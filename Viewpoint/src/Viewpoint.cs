/*
 * Connects COM connection-point events to .NET delegates for three event source interfaces, with
 * one provider class per interface, all built on the same pattern. A provider is built over a COM
 * object that must support IConnectionPointContainer, and it connects nothing until the first add_
 * call. That call runs Init, which finds the connection point for the provider's event interface
 * GUID and creates the sink list. Each add_ creates a new sink helper, advises it on that
 * connection point and stores the returned cookie. Each remove_ finds the first sink holding an
 * equal delegate and unadvises it by cookie; if that was the last sink of any event, it releases
 * the connection point so that a later add_ starts again with Init. Add and remove calls on one
 * provider are serialized by a lock on the provider instance.
 */
namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class IDispPartitionManagerEvents_EventProvider : IDispPartitionManagerEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Comes from the constructor and is used only by Init to look up the connection point. It
        /// is kept for the provider's lifetime so that Init can run again after the connection
        /// point has been released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One list shared by every event of this provider; each entry is a sink helper that holds
        /// its cookie and one non-null delegate field. It is null before the first add and again
        /// after the last sink is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected; each add_ method checks it to decide whether Init must run
        /// first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Always runs under the caller's lock. It is reached only while m_ConnectionPoint is null,
        /// which in this class happens only before the first add and after the last sink was
        /// removed, so the new ArrayList never drops registered sinks.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // Identifies the outgoing event interface whose connection point is wanted. It is a
            // local because FindConnectionPoint takes it by ref.
            Guid CPGuid = new System.Guid(new byte[] {
                    179,
                    7,
                    55,
                    103,
                    48,
                    150,
                    241,
                    75,
                    165,
                    227,
                    66,
                    188,
                    183,
                    200,
                    103,
                    51});
            // If the lookup throws, both fields keep their old values, so the failing add_ adds
            // nothing and the next add_ tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref CPGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            // The list is created only after the connection point has been obtained, so a non-null
            // list always comes with a live connection point.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes a connectionStatus handler. Adding the same handler twice creates two sinks
        /// with two cookies, so it runs twice per event and needs two remove calls to undo.
        /// </summary>
        public void add_connectionStatus(IDispPartitionManagerEvents_connectionStatusEventHandler handler)
        {
            // Monitor on the provider itself: add_, remove_ and Init on this instance never
            // overlap, and Init runs at most once per connection.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The first subscription of any event type opens the connection, and later ones
                // reuse it.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // A new sink for every subscription; only its connectionStatus field gets set, so
                // its other delegate fields stay null.
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                // Registers the sink with the COM source, which returns a cookie. If Advise
                // throws, the sink never reaches the list, and the list stays as it was.
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                // The cookie is stored on the sink because Unadvise in remove_ needs it to end
                // this one subscription.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_connectionStatusDelegate = handler;
                // List order follows subscription order; remove_ scans from the front, so the
                // oldest equal subscription is removed first.
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                // The lock is released in finally so that an exception from Init or Advise does
                // not leave the provider locked.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one connectionStatus handler. A handler that was never added, or a call
        /// made while nothing is subscribed, is ignored without error.
        /// </summary>
        public void remove_connectionStatus(IDispPartitionManagerEvents_connectionStatusEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means there is no connection yet or the last sink is gone, so there
                // is nothing to remove.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // count is read once. The loop breaks right after RemoveAt, so it never
                    // indexes with this stale count after the list has shrunk.
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The null check comes first because sinks made for other events leave
                            // this field null. Delegate Equals compares target and method, so a
                            // different delegate instance wrapping the same method on the same
                            // object still matches.
                            if (((sinkHelper.m_connectionStatusDelegate != null) && sinkHelper.m_connectionStatusDelegate.Equals(((object)(handler)))))
                            {
                                // The entry comes out of the list before Unadvise; if Unadvise
                                // throws, the sink is already untracked.
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count still includes the removed entry. Example: one Receive
                                // sink and one connectionStatus sink give count 2, so the
                                // connection stays open for Receive. A lone sink gives count 1 and
                                // falls through to the release.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Drops the runtime wrapper's reference to the connection point
                                // once no sink of any event remains.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Nulling the field makes the next add_ of any event run Init and
                                // look up the connection point again.
                                this.m_ConnectionPoint = null;
                                // A null list makes later remove_ calls return at once until an
                                // add_ recreates it.
                                this.m_aEventSinkHelpers = null;
                                // Only the first matching sink is removed per call, even if the
                                // same handler was added more than once.
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same subscription pattern as connectionStatus, storing the handler in
        /// m_KeyboardStatusDelegate. It shares the connection point and the list with every other
        /// event here.
        /// </summary>
        public void add_KeyboardStatus(IDispPartitionManagerEvents_KeyboardStatusEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The connection may already be open from a subscription to another event; Init
                // runs only when none exists.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                // Advise happens before the cookie and handler are stored on the sink; a failure
                // here leaves the list unchanged.
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_KeyboardStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the oldest KeyboardStatus sink whose delegate equals handler, and disconnects
        /// when it was the last sink of any event.
        /// </summary>
        public void remove_KeyboardStatus(IDispPartitionManagerEvents_KeyboardStatusEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Sinks for other events have this field null and are skipped, so only
                            // KeyboardStatus subscriptions can match.
                            if (((sinkHelper.m_KeyboardStatusDelegate != null) && sinkHelper.m_KeyboardStatusDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The threshold counts sinks of all events, not only
                                // KeyboardStatus ones, because the list is shared.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Reached only when the list held exactly one sink, now removed,
                                // so no subscription of any event type is lost.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Transmit handler with its own sink and cookie; repeated adds of one handler
        /// stay separate subscriptions.
        /// </summary>
        public void add_Transmit(IDispPartitionManagerEvents_TransmitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                // Each Advise yields its own cookie, so several Transmit subscriptions can be
                // ended one at a time.
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_TransmitDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes at most one Transmit subscription per call, the earliest equal one in list
        /// order.
        /// </summary>
        public void remove_Transmit(IDispPartitionManagerEvents_TransmitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // The match uses delegate equality, not reference identity, so a newly
                            // built equivalent delegate can unsubscribe.
                            if (((sinkHelper.m_TransmitDelegate != null) && sinkHelper.m_TransmitDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // With other sinks still present, the connection stays open for
                                // them.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Releasing here and nulling both fields returns the provider to
                                // its constructed state; the container is kept for a later Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a Receive handler; like the others, this lazily opens the shared connection
        /// on first use.
        /// </summary>
        public void add_Receive(IDispPartitionManagerEvents_ReceiveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only m_ReceiveDelegate is set on this sink, which is what lets remove_Receive
                // tell its sinks apart from those of other events.
                sinkHelper.m_ReceiveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first Receive sink with an equal delegate; an unknown handler leaves
        /// everything untouched.
        /// </summary>
        public void remove_Receive(IDispPartitionManagerEvents_ReceiveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_ReceiveDelegate != null) && sinkHelper.m_ReceiveDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: if Receive is the only event subscribed and it has two
                                // sinks, the first call leaves one (count 2) and the second call
                                // closes the connection (count 1).
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a USMStatus handler using the shared connection point and list.
        /// </summary>
        public void add_USMStatus(IDispPartitionManagerEvents_USMStatusEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stored after Advise succeeds, together with the cookie that later identifies
                // this subscription.
                sinkHelper.m_USMStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one USMStatus handler and disconnects only when no sink of any event
        /// remains.
        /// </summary>
        public void remove_USMStatus(IDispPartitionManagerEvents_USMStatusEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Skips sinks whose USMStatus field is null, meaning they belong to
                            // another event.
                            if (((sinkHelper.m_USMStatusDelegate != null) && sinkHelper.m_USMStatusDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // The connection point is released only on the last removal;
                                // earlier removals only unadvise their own cookie.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a PreTransmit handler; the lock around Init and Advise keeps two first-time
        /// subscribers from both creating a connection.
        /// </summary>
        public void add_PreTransmit(IDispPartitionManagerEvents_PreTransmitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The handler is stored on the sink, which is the object registered with the COM
                // source.
                sinkHelper.m_PreTransmitDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the earliest PreTransmit sink matching handler, if there is one.
        /// </summary>
        public void remove_PreTransmit(IDispPartitionManagerEvents_PreTransmitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PreTransmitDelegate != null) && sinkHelper.m_PreTransmitDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise ends only this cookie's subscription; other sinks on
                                // the same connection point keep receiving events.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Shared teardown, reached only when this PreTransmit sink was the
                                // sole remaining sink of any kind.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a PreResponse handler as one more sink on the shared connection point.
        /// </summary>
        public void add_PreResponse(IDispPartitionManagerEvents_PreResponseEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDispPartitionManagerEvents_SinkHelper sinkHelper = new IDispPartitionManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Each sink carries one handler, so one sink exists per subscription, per event.
                sinkHelper.m_PreResponseDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one PreResponse subscription, chosen by delegate equality and list order.
        /// </summary>
        public void remove_PreResponse(IDispPartitionManagerEvents_PreResponseEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((sinkHelper.m_PreResponseDelegate != null) && sinkHelper.m_PreResponseDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The count was taken before RemoveAt, so 1 here means the list is
                                // now empty.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // After this a new subscription to any event type reconnects
                                // through Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only casts and stores the container, with no COM calls and no connection; a container
        /// without IConnectionPointContainer makes the cast throw InvalidCastException here.
        /// </summary>
        public IDispPartitionManagerEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs this object's Finalize directly, then tells the garbage collector to skip the
        /// finalizer so the same cleanup does not run a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}

namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _IViewpointSrv3Events_EventProvider : _IViewpointSrv3Events_Event, System.IDisposable
    {
        /// <summary>
        /// Holds the source object for the OnSendUnsolicitedMessageEvent interface; Init uses it
        /// each time it has to reconnect.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Shared list of sinks for this provider, null until the first add and after the last
        /// removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null while disconnected; the add_ method checks it to open the connection on demand.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up the connection point for this provider's event interface and starts an empty
        /// sink list; called only under the lock with no connection open.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // GUID of this provider's event interface, passed by ref to FindConnectionPoint.
            Guid CPGuid = new System.Guid(new byte[] {
                    64,
                    175,
                    180,
                    119,
                    162,
                    251,
                    16,
                    69,
                    131,
                    203,
                    226,
                    45,
                    255,
                    189,
                    174,
                    186});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref CPGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// This provider has one event, so every sink in its list is one of these subscriptions.
        /// </summary>
        public void add_OnSendUnsolicitedMessageEvent(_IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IViewpointSrv3Events_SinkHelper sinkHelper = new _IViewpointSrv3Events_SinkHelper();
                int cookie = 0;
                // A failed Advise leaves the sink untracked and the list unchanged.
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnSendUnsolicitedMessageEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first equal subscription and disconnects when it was the only one left.
        /// </summary>
        public void remove_OnSendUnsolicitedMessageEvent(_IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            _IViewpointSrv3Events_SinkHelper sinkHelper = ((_IViewpointSrv3Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Delegate equality here matches by target and method, not by
                            // instance.
                            if (((sinkHelper.m_OnSendUnsolicitedMessageEventDelegate != null) && sinkHelper.m_OnSendUnsolicitedMessageEventDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: two subscriptions give count 2 on the first removal,
                                // which keeps the connection; the next removal sees count 1 and
                                // releases it.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Nulling both fields afterwards makes a later add_ reconnect from
                                // scratch.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Casts the source object without connecting; an unsuitable object fails here with
        /// InvalidCastException.
        /// </summary>
        public _IViewpointSrv3Events_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs Finalize, then suppresses the garbage collector's own finalizer call for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}

namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    internal sealed partial class _IViewpointSrv2Events_EventProvider : _IViewpointSrv2Events_Event, System.IDisposable
    {
        /// <summary>
        /// Source object for the two validation events; Init queries it for the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One list shared by both validation events; each sink has exactly one of its two delegate
        /// fields set.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Shared by both events, so it stays open while either event has a subscriber.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Runs under the caller's lock, and only while no connection is open.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // GUID of this provider's event interface; its value selects which connection point
            // the container returns.
            Guid CPGuid = new System.Guid(new byte[] {
                    189,
                    41,
                    10,
                    100,
                    68,
                    197,
                    48,
                    77,
                    154,
                    156,
                    237,
                    147,
                    223,
                    46,
                    99,
                    212});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref CPGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes an OnVPValidateEvent handler, opening the shared connection if no sink exists
        /// yet.
        /// </summary>
        public void add_OnVPValidateEvent(_IViewpointSrv2Events_OnVPValidateEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IViewpointSrv2Events_SinkHelper sinkHelper = new _IViewpointSrv2Events_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only this field is set, so remove_OnVPValidateScriptEvent never matches this
                // sink.
                sinkHelper.m_OnVPValidateEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnVPValidateEvent subscription, the earliest equal one in list order.
        /// </summary>
        public void remove_OnVPValidateEvent(_IViewpointSrv2Events_OnVPValidateEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            _IViewpointSrv2Events_SinkHelper sinkHelper = ((_IViewpointSrv2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Sinks made by add_OnVPValidateScriptEvent have this field null and
                            // are skipped by the null check before Equals.
                            if (((sinkHelper.m_OnVPValidateEventDelegate != null) && sinkHelper.m_OnVPValidateEventDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: one OnVPValidateEvent sink plus one script sink give
                                // count 2, so removing the first keeps the connection for the
                                // script handler.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Runs only when the removed sink was the last of either event.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an OnVPValidateScriptEvent handler on the same connection point as
        /// OnVPValidateEvent.
        /// </summary>
        public void add_OnVPValidateScriptEvent(_IViewpointSrv2Events_OnVPValidateScriptEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IViewpointSrv2Events_SinkHelper sinkHelper = new _IViewpointSrv2Events_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(((object)(sinkHelper)), out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Set after Advise, together with the cookie needed to unadvise this sink later.
                sinkHelper.m_OnVPValidateScriptEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(sinkHelper)));
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first script-event sink whose delegate equals handler; unknown handlers are
        /// ignored.
        /// </summary>
        public void remove_OnVPValidateScriptEvent(_IViewpointSrv2Events_OnVPValidateScriptEventEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count))
                    {
                        for (
                        ; (i < count); 
                        i = (i + 1))
                        {
                            _IViewpointSrv2Events_SinkHelper sinkHelper = ((_IViewpointSrv2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Only sinks created for the script event can pass this null check.
                            if (((sinkHelper.m_OnVPValidateScriptEventDelegate != null) && sinkHelper.m_OnVPValidateScriptEventDelegate.Equals(((object)(handler)))))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The shared list makes this threshold count sinks of both
                                // validation events.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Closing the connection here would also end the other event's
                                // subscriptions, which is why it waits until the list is empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only stores the container after the cast; no connection is made until the first add_.
        /// </summary>
        public _IViewpointSrv2Events_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Calls Finalize directly and then suppresses finalization, so the garbage collector does
        /// not repeat that cleanup.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
