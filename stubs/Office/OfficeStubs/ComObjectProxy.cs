// Stand-in for the Office host: COM's QueryInterface on a host object, which answers for the interfaces
// (IIDs) the real host object has, whoever declared them.
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace OfficeStubs
{
	/// <summary>
	/// The reference to a stand-in host object that the host hands to add-ins, as COM hands an
	/// interface pointer. An add-in may declare its own interface for a host interface, under the
	/// host's IID, and cast the host object to it: COM answers that cast by QueryInterface for the IID.
	/// The proxy answers it the same way: a cast succeeds for the host object's own types and for any
	/// interface whose GUID is one of the IIDs the host object has. Every call through the proxy
	/// (also Type.InvokeMember on it, whose type is the host object's) reaches the host object's
	/// public method of the same name and number of parameters.
	/// </summary>
	public class ComObjectProxy : RealProxy, IRemotingTypeInfo
	{
		#region Fields

		private readonly MarshalByRefObject target;
		private readonly Guid[] iids;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates the proxy of a host object that answers QueryInterface for the given IIDs.
		/// </summary>
		public ComObjectProxy(MarshalByRefObject target, params string[] iids)
			: base(target.GetType())
		{
			this.target = target;
			this.iids = Array.ConvertAll(iids, iid => new Guid(iid));
		}

		#endregion

		#region IRemotingTypeInfo

		/// <summary>Full name of the host object's type.</summary>
		public string TypeName
		{
			get { return target.GetType().FullName; }
			set { }
		}

		/// <summary>
		/// QueryInterface: true for the host object's own types and for an interface of one of its IIDs.
		/// </summary>
		public bool CanCastTo(Type fromType, object o)
		{
			return fromType.IsInstanceOfType(target) || fromType.IsInterface && Array.IndexOf(iids, fromType.GUID) >= 0;
		}

		#endregion

		#region RealProxy

		/// <summary>
		/// Calls the host object's public method of the call's name and number of parameters
		/// (properties come as get_X and set_X) and hands back its result and the values of its
		/// ref and out parameters, or the exception it threw. The proxy given as an argument reaches
		/// the host object as the host object itself, so that the proxy equals itself.
		/// </summary>
		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object[] args = call.Args;
			for (int i = 0; i < args.Length; i++)
				if (args[i] == GetTransparentProxy())
					args[i] = target;
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
				if (method.Name == call.MethodName && method.GetParameters().Length == args.Length)
				{
					try
					{
						object ret = method.Invoke(target, args);
						return new ReturnMessage(ret, args, args.Length, call.LogicalCallContext, call);
					}
					catch (TargetInvocationException e)
					{
						return new ReturnMessage(e.InnerException, call);
					}
				}
			return new ReturnMessage(new MissingMethodException(target.GetType().FullName, call.MethodName), call);
		}

		#endregion
	}
}
