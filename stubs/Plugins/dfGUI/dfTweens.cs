// Stand-ins for dfGUI's tweens (dfTweenPlayableBase, dfTweenFloat, dfTweenVector3, dfTweenColor32,
// dfTweenGroup): Play moves the field or property named Property of the Target component (or of the
// first component on Target's object that has it) from StartValue to EndValue over Length seconds
// (linear, on the frame clock); with no Target, Play does nothing.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract void Play();
}

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public Component Target;
	public string Property = "";
	public T StartValue;
	public T EndValue;
	public float Length = 1f;

	protected abstract T Lerp(T from, T to, float t);

	public override void Play()
	{
		if (Target == null)
			return;
		StopAllCoroutines();
		StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		float elapsed = 0f;
		while (true)
		{
			float t = Length > 0f ? Mathf.Clamp01(elapsed / Length) : 1f;
			Set(Lerp(StartValue, EndValue, t));
			if (t >= 1f)
				yield break;
			yield return null;
			elapsed += Time.deltaTime;
		}
	}

	/// <summary>Sets Property on Target, or on the first component of Target's object that has it.</summary>
	void Set(T value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		List<Component> owners = new List<Component> { Target };
		owners.AddRange(Target.GetComponents<Component>());
		foreach (Component owner in owners)
		{
			PropertyInfo property = owner.GetType().GetProperty(Property, flags);
			if (property != null && property.CanWrite)
			{
				property.SetValue(owner, value);
				return;
			}
			FieldInfo field = owner.GetType().GetField(Property, flags);
			if (field != null)
			{
				field.SetValue(owner, value);
				return;
			}
		}
	}
}

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override float Lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}
}

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
	protected override Vector3 Lerp(Vector3 from, Vector3 to, float t)
	{
		return Vector3.Lerp(from, to, t);
	}
}

public class dfTweenColor32 : dfTweenComponent<Color>
{
	protected override Color Lerp(Color from, Color to, float t)
	{
		return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}
}

public class dfTweenGroup : MonoBehaviour
{
	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();
}
