// Stand-in for the Viewpoint COM server, which this machine can't run. It is the connection point
// container that the event providers of Viewpoint take, with one unmanaged connection point
// per IID, and it fires an event by name on every advised sink, as IDispatch::Invoke would.
namespace Viewpoint.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public class ViewpointServer : IConnectionPointContainer
    {
        private Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

        /// <summary>
        /// The point is handed out as a real COM object, so the providers can release it.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(Point(riid).Pointer);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Calls the method of that name on the interface with this IID, on every sink advised for it.
        /// </summary>
        public void Fire(Guid iid, string eventName, params object[] args)
        {
            foreach (object sink in new List<object>(Point(iid).Sinks.Values))
            {
                foreach (Type eventInterface in sink.GetType().GetInterfaces())
                {
                    if (eventInterface.GUID == iid)
                    {
                        eventInterface.GetMethod(eventName).Invoke(sink, args);
                    }
                }
            }
        }

        /// <summary>
        /// How many sinks are advised for this IID.
        /// </summary>
        public int Advised(Guid iid)
        {
            return Point(iid).Sinks.Count;
        }

        /// <summary>
        /// How many references the point for this IID holds; 0 once every wrapper released it.
        /// </summary>
        public int References(Guid iid)
        {
            return Point(iid).References;
        }

        /// <summary>
        /// The one point for this IID, made on first use.
        /// </summary>
        private ConnectionPoint Point(Guid iid)
        {
            ConnectionPoint point;
            if (!points.TryGetValue(iid, out point))
            {
                point = new ConnectionPoint();
                points.Add(iid, point);
            }
            return point;
        }
    }

    /// <summary>
    /// An IUnknown/IConnectionPoint vtable made of delegates in unmanaged memory.
    /// </summary>
    internal class ConnectionPoint
    {
        private delegate int QueryInterfaceMethod(IntPtr self, ref Guid iid, out IntPtr ppv);
        private delegate int ReferenceMethod(IntPtr self);
        private delegate int AdviseMethod(IntPtr self, IntPtr sink, out int cookie);
        private delegate int UnadviseMethod(IntPtr self, int cookie);
        private delegate int NotImplementedMethod(IntPtr self, IntPtr result);

        private static readonly Guid IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        private static readonly Guid IConnectionPoint = typeof(IConnectionPoint).GUID;

        // Every point and its delegates stay alive, as its unmanaged memory does, so a wrapper
        // that the runtime releases late still finds its methods.
        private static List<ConnectionPoint> all = new List<ConnectionPoint>();
        private Delegate[] methods;
        private int nextCookie;
        public IntPtr Pointer;
        public int References;
        public Dictionary<int, object> Sinks = new Dictionary<int, object>();

        public ConnectionPoint()
        {
            NotImplementedMethod notImplemented = (self, result) => unchecked((int)0x80004001);
            methods = new Delegate[] {
                new QueryInterfaceMethod(QueryInterface), new ReferenceMethod(self => ++References),
                new ReferenceMethod(self => --References), notImplemented, notImplemented,
                new AdviseMethod(Advise), new UnadviseMethod(Unadvise), notImplemented };
            IntPtr vtable = Marshal.AllocHGlobal(IntPtr.Size * methods.Length);
            for (int i = 0; i < methods.Length; i++)
            {
                Marshal.WriteIntPtr(vtable, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(methods[i]));
            }
            Pointer = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(Pointer, vtable);
            all.Add(this);
        }

        private int QueryInterface(IntPtr self, ref Guid iid, out IntPtr ppv)
        {
            ppv = IntPtr.Zero;
            if (iid != IUnknown && iid != IConnectionPoint)
            {
                return unchecked((int)0x80004002);
            }
            ppv = self;
            References++;
            return 0;
        }

        private int Advise(IntPtr self, IntPtr sink, out int cookie)
        {
            cookie = ++nextCookie;
            Sinks.Add(cookie, Marshal.GetObjectForIUnknown(sink));
            return 0;
        }

        private int Unadvise(IntPtr self, int cookie)
        {
            return Sinks.Remove(cookie) ? 0 : unchecked((int)0x80040200);
        }
    }
}
