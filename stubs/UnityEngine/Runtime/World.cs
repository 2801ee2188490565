// Engine stand-in: the scene world and the player loop. Holds the root objects, sends the
// message methods in the engine's order, runs a frame (see Engine for the host's side).
//
// Order: Awake then OnEnable on each script when its object becomes active (at creation,
// AddComponent, Instantiate or SetActive); Start before its first Update; per frame Start, FixedUpdate,
// Update, due Invokes, coroutines, end-of-frame coroutines, then the deferred Destroy calls.
// An animator plays its default state when its object becomes active; its step (the played state's
// animation events) comes after the frame's coroutines, before LateUpdate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	static class World
	{
		static readonly List<GameObject> _roots = new List<GameObject>();
		/// <summary>Every script that got Awake and is not destroyed, in waking order.</summary>
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> _pendingDestroy = new List<(Object, float)>();
		internal static bool InFrame;

		internal static IReadOnlyList<GameObject> Roots => _roots.ToArray();

		internal static void AddRoot(GameObject go)
		{
			go._inWorld = true;
			if (!_roots.Contains(go))
				_roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) => _roots.Remove(go);

		internal static int RootIndex(GameObject go) => _roots.IndexOf(go);

		/// <summary>Marks a subtree built outside the world (a clone, a prefab's objects) as part of it.</summary>
		internal static void Enter(GameObject go)
		{
			go._inWorld = true;
			foreach (var child in go._transform._children)
				Enter(child._go);
		}

		// ---- activation ----

		internal static void Wake(Component c)
		{
			if (c is Animator animator && animator.isActiveAndEnabled)
				animator.Enable();
			if (!(c is MonoBehaviour mb) || mb._destroyed)
				return;
			if (!mb._awoken)
			{
				mb._awoken = true;
				_behaviours.Add(mb);
				Messages.Send(mb, "Awake", null);
			}
			if (mb._enabled && !mb._onEnableCalled && !mb._destroyed && mb._go.activeInHierarchy)
			{
				mb._onEnableCalled = true;
				Messages.Send(mb, "OnEnable", null);
			}
		}

		/// <summary>The object has just become active in the hierarchy: wake its scripts and those below.</summary>
		internal static void Activate(GameObject go)
		{
			if (go._destroyed || !go._inWorld || !go.activeInHierarchy)
				return;
			foreach (var c in go._components.ToArray())
				Wake(c);
			foreach (var child in go._transform._children.ToArray())
				if (child._go._activeSelf)
					Activate(child._go);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go._components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Coroutines.StopAll(mb);
					Disable(mb);
				}
			foreach (var child in go._transform._children.ToArray())
				if (child._go._activeSelf)
					Deactivate(child._go);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb._onEnableCalled)
				return;
			mb._onEnableCalled = false;
			Messages.Send(mb, "OnDisable", null);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb._go == null || !mb._go._inWorld || !mb._go.activeInHierarchy || !mb._awoken)
				return;
			if (mb._enabled)
				Wake(mb);
			else
				Disable(mb);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			_pendingDestroy.Add((obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed)
				return;
			switch (obj)
			{
				case GameObject go:
					DestroyObject(go);
					break;
				case Transform _:
					break;
				case Component c:
					DestroyComponent(c);
					c._go?._components.Remove(c);
					break;
				default:
					Messages.Send(obj, "OnDisable", null);
					Messages.Send(obj, "OnDestroy", null);
					obj._destroyed = true;
					break;
			}
		}

		static void DestroyObject(GameObject go)
		{
			if (go._inWorld && go.activeInHierarchy)
				Deactivate(go);
			DestroyTree(go);
			var t = go._transform;
			if (t._parent != null)
				t._parent._children.Remove(t);
			else
				_roots.Remove(go);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go._components.ToArray())
				DestroyComponent(c);
			foreach (var child in go._transform._children.ToArray())
				DestroyTree(child._go);
			go._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb, null);
				Disable(mb);
				if (mb._awoken)
				{
					_behaviours.Remove(mb);
					Messages.Send(mb, "OnDestroy", null);
				}
			}
			c._destroyed = true;
		}

		// ---- find ----

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (var root in _roots.ToArray())
				foreach (var go in root.Subtree(false))
				{
					if (type.IsInstanceOfType(go))
						yield return go;
					foreach (var c in go.GetComponents(type))
						yield return c;
				}
		}

		internal static IEnumerable<Type> RequiredComponents(Type type)
		{
			// As in the engine, a base class's requirement holds for its subclasses too.
			for (; type != null; type = type.BaseType)
			foreach (var data in type.GetCustomAttributesData())
			{
				if (data.AttributeType.Name != "RequireComponent")
					continue;
				foreach (var arg in data.ConstructorArguments)
					if (arg.Value is Type t && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
						yield return t;
			}
		}

		// ---- the frame ----

		internal static void RunFrame()
		{
			InFrame = true;
			try
			{
				var scripts = _behaviours.ToArray();
				foreach (var mb in scripts)
					if (!mb._started && !mb._destroyed && mb.isActiveAndEnabled)
					{
						mb._started = true;
						if (Messages.Send(mb, "Start", null) is System.Collections.IEnumerator routine)
							mb.StartCoroutine(routine);
					}
				foreach (var mb in scripts)
					if (mb._started && !mb._destroyed && mb.isActiveAndEnabled)
						Messages.Send(mb, "FixedUpdate", null);
				foreach (var mb in scripts)
					if (mb._started && !mb._destroyed && mb.isActiveAndEnabled)
						Messages.Send(mb, "Update", null);
				Invokes.RunDue();
				Coroutines.Step(false);
				Animator.Step(Time.deltaTime);
				foreach (var mb in scripts)
					if (mb._started && !mb._destroyed && mb.isActiveAndEnabled)
						Messages.Send(mb, "LateUpdate", null);
				Coroutines.Step(true);
				RunDestroys();
				Input.EndFrame();
			}
			finally
			{
				InFrame = false;
			}
		}

		static void RunDestroys()
		{
			var due = _pendingDestroy.FindAll(p => p.time <= Time.time);
			_pendingDestroy.RemoveAll(p => p.time <= Time.time);
			foreach (var p in due)
				DestroyNow(p.obj);
		}

		internal static void Broadcast(string message, object arg)
		{
			foreach (var mb in _behaviours.ToArray())
				if (!mb._destroyed && mb._go.activeInHierarchy)
					Messages.Send(mb, message, arg);
		}

		/// <summary>Destroys every object of the scene.</summary>
		internal static void Clear()
		{
			foreach (var root in _roots.ToArray())
				DestroyNow(root);
			_pendingDestroy.RemoveAll(p => p.obj is GameObject || p.obj is Component);
		}
	}
}
