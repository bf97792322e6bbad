// A stand-in for the Unity engine, not the engine: the frame loop that the host drives (Engine, not Unity's),
// coroutines, animations and cameras.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static int frame;

		public static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Send("Update");
			Resume(c => !c.endOfFrame && frame > c.frame && Time.time >= c.until);
			foreach (Animation animation in Active<Animation>())
			{
				animation.Move(deltaTime);
			}
			Send("LateUpdate");
			Resume(c => c.endOfFrame);
			Input.heldBefore = Input.mouseHeld;
		}

		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
		}

		internal static T[] Active<T>()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static void Send(string methodName)
		{
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
			{
				Call(behaviour, methodName);
			}
		}

		internal static void Call(Component component, string methodName)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) method.Invoke(component, null);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			// Coroutines of an inactive object are kept here and resume once it is active again,
			// unlike Unity, which stops them when the GameObject is deactivated.
			foreach (Coroutine coroutine in coroutines.Where(c => c.owner.gameObject.activeSelf && due(c)).ToArray())
			{
				coroutines.Remove(coroutine);
				Resume(coroutine);
			}
		}

		internal static void Resume(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext()) return;
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.frame = frame;
			coroutine.until = wait == null ? 0 : Time.time + wait.seconds;
			coroutine.endOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
			coroutines.Add(coroutine);
		}
	}

	class Coroutine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator routine;
		public int frame;
		public float until;
		public bool endOfFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class AnimationClip : Object
	{
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public float length;

		public void AddEvent(AnimationEvent animationEvent)
		{
			events.Add(animationEvent);
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float speed = 1;
		public float normalizedTime;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown clip name throws KeyNotFoundException here, unlike Unity's indexer, which
		/// gives null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string name)
		{
			states[name] = new AnimationState { clip = clip };
		}

		public void Play(string name)
		{
			// Only this state is marked as playing and other clips keep running, unlike Unity's
			// default Play, which stops the other clips on the same layer.
			states[name].playing = true;
		}

		public void Stop(string name)
		{
			states[name].playing = false;
			states[name].normalizedTime = 0;
		}

		// Events between the old and the new time fire, the end arrived at included; they may play the clip again.
		internal void Move(float deltaTime)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing).ToArray())
			{
				float speed = state.speed, length = state.clip.length, old = state.normalizedTime * length;
				state.normalizedTime = Mathf.Clamp(state.normalizedTime + speed * deltaTime / length, 0, 1);
				float now = state.normalizedTime * length;
				state.playing = now > 0 && now < length;
				foreach (AnimationEvent animationEvent in state.clip.events)
				{
					if (speed * (animationEvent.time - old) > 0 && speed * (now - animationEvent.time) >= 0) gameObject.SendMessage(animationEvent.functionName);
				}
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Looks along +z from its position, unturned; depth is the distance along the view.
		Vector3 Offset(Vector3 screen, float depth)
		{
			float half = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3((screen.x / Screen.width * 2 - 1) * half * aspect, (screen.y / Screen.height * 2 - 1) * half, depth);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return transform.position + Offset(screen, screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return orthographic ? new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), new Vector3(0, 0, 1)) : new Ray(transform.position, Offset(screen, 1));
		}
	}
}
