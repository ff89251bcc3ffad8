namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// The outgoing event interface that the server calls through the connection point whose IID
    /// IDispPartitionManagerEvents_EventProvider.Init looks up.
    /// </summary>
    [Guid("673707B3-9630-4BF1-A5E3-42BCB7C86733")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDispPartitionManagerEvents
    {
        void connectionStatus(int status);

        void KeyboardStatus(int status);

        void Transmit(string data);

        void Receive(string data);

        void USMStatus(int status);

        void PreTransmit(string data);

        void PreResponse(string data);
    }
    
    /// <summary>
    /// Subscribing goes through these add_ and remove_ methods. For a COM object the runtime
    /// creates the provider that the attribute names, with that object as its container.
    /// </summary>
    [ComEventInterface(typeof(IDispPartitionManagerEvents), typeof(IDispPartitionManagerEvents_EventProvider))]
    [ComVisible(false)]
    public interface IDispPartitionManagerEvents_Event
    {
        void add_connectionStatus(IDispPartitionManagerEvents_connectionStatusEventHandler handler);
        
        void remove_connectionStatus(IDispPartitionManagerEvents_connectionStatusEventHandler handler);

        void add_KeyboardStatus(IDispPartitionManagerEvents_KeyboardStatusEventHandler handler);
        
        void remove_KeyboardStatus(IDispPartitionManagerEvents_KeyboardStatusEventHandler handler);

        void add_Transmit(IDispPartitionManagerEvents_TransmitEventHandler handler);
        
        void remove_Transmit(IDispPartitionManagerEvents_TransmitEventHandler handler);

        void add_Receive(IDispPartitionManagerEvents_ReceiveEventHandler handler);
        
        void remove_Receive(IDispPartitionManagerEvents_ReceiveEventHandler handler);

        void add_USMStatus(IDispPartitionManagerEvents_USMStatusEventHandler handler);
        
        void remove_USMStatus(IDispPartitionManagerEvents_USMStatusEventHandler handler);

        void add_PreTransmit(IDispPartitionManagerEvents_PreTransmitEventHandler handler);
        
        void remove_PreTransmit(IDispPartitionManagerEvents_PreTransmitEventHandler handler);

        void add_PreResponse(IDispPartitionManagerEvents_PreResponseEventHandler handler);
        
        void remove_PreResponse(IDispPartitionManagerEvents_PreResponseEventHandler handler);
    }
    
    public delegate void IDispPartitionManagerEvents_connectionStatusEventHandler(int status);
    
    public delegate void IDispPartitionManagerEvents_KeyboardStatusEventHandler(int status);
    
    public delegate void IDispPartitionManagerEvents_TransmitEventHandler(string data);
    
    public delegate void IDispPartitionManagerEvents_ReceiveEventHandler(string data);
    
    public delegate void IDispPartitionManagerEvents_USMStatusEventHandler(int status);
    
    public delegate void IDispPartitionManagerEvents_PreTransmitEventHandler(string data);
    
    public delegate void IDispPartitionManagerEvents_PreResponseEventHandler(string data);
    
    /// <summary>
    /// One sink is advised per added handler, so only one of its delegates is ever set, and only
    /// that event reaches the handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class IDispPartitionManagerEvents_SinkHelper : IDispPartitionManagerEvents
    {
        public int m_dwCookie;
        public IDispPartitionManagerEvents_connectionStatusEventHandler m_connectionStatusDelegate;
        public IDispPartitionManagerEvents_KeyboardStatusEventHandler m_KeyboardStatusDelegate;
        public IDispPartitionManagerEvents_TransmitEventHandler m_TransmitDelegate;
        public IDispPartitionManagerEvents_ReceiveEventHandler m_ReceiveDelegate;
        public IDispPartitionManagerEvents_USMStatusEventHandler m_USMStatusDelegate;
        public IDispPartitionManagerEvents_PreTransmitEventHandler m_PreTransmitDelegate;
        public IDispPartitionManagerEvents_PreResponseEventHandler m_PreResponseDelegate;
        
        public void connectionStatus(int status)
        {
            if ((this.m_connectionStatusDelegate != null))
            {
                this.m_connectionStatusDelegate(status);
            }
        }
        
        public void KeyboardStatus(int status)
        {
            if ((this.m_KeyboardStatusDelegate != null))
            {
                this.m_KeyboardStatusDelegate(status);
            }
        }
        
        public void Transmit(string data)
        {
            if ((this.m_TransmitDelegate != null))
            {
                this.m_TransmitDelegate(data);
            }
        }
        
        public void Receive(string data)
        {
            if ((this.m_ReceiveDelegate != null))
            {
                this.m_ReceiveDelegate(data);
            }
        }
        
        public void USMStatus(int status)
        {
            if ((this.m_USMStatusDelegate != null))
            {
                this.m_USMStatusDelegate(status);
            }
        }
        
        public void PreTransmit(string data)
        {
            if ((this.m_PreTransmitDelegate != null))
            {
                this.m_PreTransmitDelegate(data);
            }
        }
        
        public void PreResponse(string data)
        {
            if ((this.m_PreResponseDelegate != null))
            {
                this.m_PreResponseDelegate(data);
            }
        }
    }
    
    internal sealed partial class IDispPartitionManagerEvents_EventProvider
    {
        /// <summary>
        /// Dispose calls this. Every sink still listed is unadvised with its own cookie, and the
        /// connection point is released, under the same lock as add and remove.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    for (
                    ; (i < count); 
                    i = (i + 1))
                    {
                        IDispPartitionManagerEvents_SinkHelper sinkHelper = ((IDispPartitionManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}

namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// The outgoing event interface that the server calls through the connection point whose IID
    /// _IViewpointSrv3Events_EventProvider.Init looks up.
    /// </summary>
    [Guid("77B4AF40-FBA2-4510-83CB-E22DFFBDAEBA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IViewpointSrv3Events
    {
        void OnSendUnsolicitedMessageEvent(string message);
    }
    
    /// <summary>
    /// Subscribing goes through these add_ and remove_ methods. For a COM object the runtime
    /// creates the provider that the attribute names, with that object as its container.
    /// </summary>
    [ComEventInterface(typeof(_IViewpointSrv3Events), typeof(_IViewpointSrv3Events_EventProvider))]
    [ComVisible(false)]
    public interface _IViewpointSrv3Events_Event
    {
        void add_OnSendUnsolicitedMessageEvent(_IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler handler);
        
        void remove_OnSendUnsolicitedMessageEvent(_IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler handler);
    }
    
    public delegate void _IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler(string message);
    
    /// <summary>
    /// One sink is advised per added handler, so only one of its delegates is ever set, and only
    /// that event reaches the handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _IViewpointSrv3Events_SinkHelper : _IViewpointSrv3Events
    {
        public int m_dwCookie;
        public _IViewpointSrv3Events_OnSendUnsolicitedMessageEventEventHandler m_OnSendUnsolicitedMessageEventDelegate;
        
        public void OnSendUnsolicitedMessageEvent(string message)
        {
            if ((this.m_OnSendUnsolicitedMessageEventDelegate != null))
            {
                this.m_OnSendUnsolicitedMessageEventDelegate(message);
            }
        }
    }
    
    internal sealed partial class _IViewpointSrv3Events_EventProvider
    {
        /// <summary>
        /// Dispose calls this. Every sink still listed is unadvised with its own cookie, and the
        /// connection point is released, under the same lock as add and remove.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    for (
                    ; (i < count); 
                    i = (i + 1))
                    {
                        _IViewpointSrv3Events_SinkHelper sinkHelper = ((_IViewpointSrv3Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}

namespace Viewpoint
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// The outgoing event interface that the server calls through the connection point whose IID
    /// _IViewpointSrv2Events_EventProvider.Init looks up.
    /// </summary>
    [Guid("640A29BD-C544-4D30-9A9C-ED93DF2E63D4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IViewpointSrv2Events
    {
        void OnVPValidateEvent(string value);

        void OnVPValidateScriptEvent(string script);
    }
    
    /// <summary>
    /// Subscribing goes through these add_ and remove_ methods. For a COM object the runtime
    /// creates the provider that the attribute names, with that object as its container.
    /// </summary>
    [ComEventInterface(typeof(_IViewpointSrv2Events), typeof(_IViewpointSrv2Events_EventProvider))]
    [ComVisible(false)]
    public interface _IViewpointSrv2Events_Event
    {
        void add_OnVPValidateEvent(_IViewpointSrv2Events_OnVPValidateEventEventHandler handler);
        
        void remove_OnVPValidateEvent(_IViewpointSrv2Events_OnVPValidateEventEventHandler handler);

        void add_OnVPValidateScriptEvent(_IViewpointSrv2Events_OnVPValidateScriptEventEventHandler handler);
        
        void remove_OnVPValidateScriptEvent(_IViewpointSrv2Events_OnVPValidateScriptEventEventHandler handler);
    }
    
    public delegate void _IViewpointSrv2Events_OnVPValidateEventEventHandler(string value);
    
    public delegate void _IViewpointSrv2Events_OnVPValidateScriptEventEventHandler(string script);
    
    /// <summary>
    /// One sink is advised per added handler, so only one of its delegates is ever set, and only
    /// that event reaches the handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _IViewpointSrv2Events_SinkHelper : _IViewpointSrv2Events
    {
        public int m_dwCookie;
        public _IViewpointSrv2Events_OnVPValidateEventEventHandler m_OnVPValidateEventDelegate;
        public _IViewpointSrv2Events_OnVPValidateScriptEventEventHandler m_OnVPValidateScriptEventDelegate;
        
        public void OnVPValidateEvent(string value)
        {
            if ((this.m_OnVPValidateEventDelegate != null))
            {
                this.m_OnVPValidateEventDelegate(value);
            }
        }
        
        public void OnVPValidateScriptEvent(string script)
        {
            if ((this.m_OnVPValidateScriptEventDelegate != null))
            {
                this.m_OnVPValidateScriptEventDelegate(script);
            }
        }
    }
    
    internal sealed partial class _IViewpointSrv2Events_EventProvider
    {
        /// <summary>
        /// Dispose calls this. Every sink still listed is unadvised with its own cookie, and the
        /// connection point is released, under the same lock as add and remove.
        /// </summary>
        public void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    for (
                    ; (i < count); 
                    i = (i + 1))
                    {
                        _IViewpointSrv2Events_SinkHelper sinkHelper = ((_IViewpointSrv2Events_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
