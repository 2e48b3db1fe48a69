// Stand-in for PUN classic's PhotonView: a scene component with a viewID (set by the scene builder) that sends RPCs by
// method name; an RPC arriving runs each [PunRPC] method of that name and argument types on the components of its GameObject.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	static readonly List<PhotonView> views = new List<PhotonView>();

	public int viewID;

	void Awake()
	{
		views.Add(this);
		Engine.Post(PhotonNetwork.DeliverRpcs);   // RPCs that came before this view was loaded
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRpc(this, methodName, target, parameters);
	}

	internal static PhotonView Find(int id)
	{
		views.RemoveAll(v => v == null);
		return views.FirstOrDefault(v => v.viewID == id);
	}

	internal static void Clear() { views.Clear(); }

	internal void Execute(string methodName, object[] args)
	{
		bool found = false;
		foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			foreach (MethodInfo mi in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (mi.Name != methodName || !mi.IsDefined(typeof(PunRPC), true)) continue;
				ParameterInfo[] ps = mi.GetParameters();
				if (ps.Length != args.Length) continue;
				bool fits = true;
				for (int i = 0; i < ps.Length; i++)
					fits &= args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				if (!fits) continue;
				found = true;
				try { mi.Invoke(mb, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		if (!found)
			Debug.LogError(string.Format("PhotonView with ID {0} has no method \"{1}\" marked with [PunRPC] that takes {2} argument(s): {3}",
				viewID, methodName, args.Length, string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name))));
	}
}
