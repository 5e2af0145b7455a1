// Part of the UnityEngine stand-in (no Unity counterpart): the player loop. It keeps every MonoBehaviour, the
// coroutines, the pending Invokes, delayed Destroys and level loads, and runs one frame in Unity's order:
// pending loads, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, loads asked for in the frame, destroys.
// Exceptions thrown by game code are logged (as Unity does) and the frame goes on. Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		class PendingDestroy
		{
			public Object target;
			public float time;
		}

		static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Invocation> s_invokes = new List<Invocation>();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		internal static void Register(MonoBehaviour mb)
		{
			s_behaviours.Add(mb);
		}

		internal static void Step(float dt)
		{
			Application.ProcessLoads();
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Runnable())
			{
				if (!mb.m_started && !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.m_started = true;
					Call(mb, "Start");
				}
			}
			CallAll("FixedUpdate");
			CallAll("Update");
			RunInvokes();
			RunCoroutines();
			CallAll("LateUpdate");
			Application.ProcessLoads();
			RunDestroys();
			s_behaviours.RemoveAll(IsDestroyed);
		}

		static bool IsDestroyed(MonoBehaviour mb)
		{
			return mb.m_destroyed;
		}

		// Behaviours that get frame calls now: alive, awake, enabled, on an active object.
		static List<MonoBehaviour> Runnable()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in s_behaviours)
			{
				if (!mb.m_destroyed && mb.m_awoken && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					result.Add(mb);
				}
			}
			return result;
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in Runnable())
			{
				if (mb.m_started && !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					Call(mb, method);
				}
			}
		}

		// A message Unity sends to every behaviour (OnApplicationFocus, OnApplicationQuit): CallMessage on each that
		// gets frame calls now.
		internal static void SendToAll(string method, object value)
		{
			foreach (MonoBehaviour mb in Runnable())
			{
				CallMessage(mb, method, value);
			}
		}

		// A life-cycle or Invoke call: the parameterless method of that name.
		internal static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo[] ms = FindMethods(mb.GetType(), name);
			return ms.Length > 0 && ms[0].GetParameters().Length == 0 ? Invoke(mb, ms[0], null) : null;
		}

		// The method declared nearest to the object's own class, with no parameter or one that takes value;
		// any access level. Returns what it returned; exceptions are logged.
		internal static object CallMessage(MonoBehaviour mb, string name, object value)
		{
			foreach (MethodInfo m in FindMethods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1 || (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					|| (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType))
				{
					continue;
				}
				return Invoke(mb, m, ps.Length == 0 ? null : new object[] { value });
			}
			return null;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return null;
		}

		static MethodInfo[] FindMethods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_methods[type] = byName;
			}
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				// Parameterless ones first; within each count, most-derived first.
				List<MethodInfo> list = new List<MethodInfo>();
				for (int count = 0; count <= 1; count++)
				{
					for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					{
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == count)
							{
								list.Add(m);
							}
						}
					}
				}
				found = list.ToArray();
				byName[name] = found;
			}
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			c.Advance();
			return c;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy)
				{
					c.Stop();
				}
				if (!c.m_done && c.m_lastFrame != Time.frameCount)
				{
					c.Advance();
				}
			}
			s_coroutines.RemoveAll(IsDone);
		}

		static bool IsDone(Coroutine c)
		{
			return c.m_done;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (c.m_owner == (object)owner)
				{
					c.Stop();
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			Invocation i = new Invocation();
			i.owner = owner;
			i.method = method;
			i.time = Time.time + time;
			s_invokes.Add(i);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(i) || i.time > Time.time)
				{
					continue;
				}
				s_invokes.Remove(i);
				if (!i.owner.m_destroyed)
				{
					Call(i.owner, i.method);
				}
			}
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			s_invokes.RemoveAll(i => i.owner == (object)owner);
		}

		internal static void QueueDestroy(Object target, float time)
		{
			PendingDestroy d = new PendingDestroy();
			d.target = target;
			d.time = time;
			s_destroys.Add(d);
		}

		// True when the object is to be destroyed at the end of this frame.
		internal static bool IsDestroyQueued(Object target)
		{
			return s_destroys.Exists(d => d.target == target && d.time <= Time.time);
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy d in s_destroys.ToArray())
			{
				if (d.time <= Time.time)
				{
					s_destroys.Remove(d);
					Object.DestroyImmediate(d.target);
				}
			}
		}

		// Destroys every object (with OnDestroy) and forgets all loop state.
		internal static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.m_destroyed && go.transform.parent == null)
				{
					Object.DestroyImmediate(go);
				}
			}
			GameObject.s_all.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
		}
	}
}
