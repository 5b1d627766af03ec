// Stand-in for the iTween tweening library: each tween is an iTween component added to the tweened
// object, driven by its own Update in scaled game time, calling back by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInCubic, easeOutExpo, easeInBounce, easeOutBounce }

	public enum LoopType { none, loop }

	/// <summary>True while the tween runs (from the end of its delay); setting it false pauses the
	/// tween, setting it true again resumes it.</summary>
	public bool isRunning;
	/// <summary>What the tween changes: "move", "rotate", "scale", "value", "color", "audio", "look",
	/// "punch" or "shake".</summary>
	public string type;
	/// <summary>How: "to", "by" or "add"; for punch and shake the property, "position" or "rotation".</summary>
	public string method;

	Hashtable args;
	float duration = 1f, delayLeft, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool isLocal, launched, finished;

	// The values tweened between, as the kind of tween reads them.
	Vector3 fromVector, toVector, finalVector, lastOffset;
	Vector4 fromValue, toValue, currentValue;
	Type valueType;
	Quaternion startRotation;
	AudioSource audioSource;
	Renderer colorRenderer;

	// ---------------------------------------------------------------- the calls

	/// <summary>A Hashtable of the arguments, given as name, value, name, value...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	/// <summary>Turns by the amount in whole turns (1 = 360 degrees) around the object's own axes.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	/// <summary>Turns by the amount in degrees around the object's own axes.</summary>
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	/// <summary>Tweens a float, Vector2, Vector3 or Color from "from" to "to", passing each value to
	/// the onupdate method.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
	/// <summary>Tweens the colour of the object's renderer's material.</summary>
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
	/// <summary>Tweens the volume of "audiosource" or the object's AudioSource.</summary>
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, "audio", "to"); }
	/// <summary>Turns the object to face "looktarget"; "axis" limits the turn to one axis.</summary>
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look", "to"); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punch", "position"); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, "punch", "rotation"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "rotation"); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		ShakeRotation(target, Hash("amount", amount, "time", time));
	}

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop()
	{
		foreach (iTween tween in FindObjectsOfType<iTween>()) tween.Dispose();
	}

	/// <summary>Stops the tweens on the object.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	/// <summary>Stops the tweens of a type ("move", "rotate", ...) or type and method ("moveto") on
	/// the object.</summary>
	public static void Stop(GameObject target, string type)
	{
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) {
			if (string.Equals(tween.type, type, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(tween.type + tween.method, type, StringComparison.OrdinalIgnoreCase))
				tween.Dispose();
		}
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) return;
		// Copied with lower-case names, so later changes to the caller's table do not reach the tween
		// and names match without case.
		Hashtable copy = new Hashtable();
		if (args != null) {
			foreach (DictionaryEntry entry in args) {
				object key = entry.Key is string ? ((string)entry.Key).ToLowerInvariant() : entry.Key;
				copy[key] = entry.Value;
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = copy;
		tween.duration = tween.GetFloat("time", 1f);
		tween.delayLeft = tween.GetFloat("delay", 0f);
		tween.isLocal = copy["islocal"] is bool && (bool)copy["islocal"];
		tween.easeType = ParseEnum(copy["easetype"], EaseType.easeOutExpo);
		tween.loopType = ParseEnum(copy["looptype"], LoopType.none);
	}

	static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T) return (T)value;
		T parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed)) return parsed;
		return fallback;
	}

	// ---------------------------------------------------------------- the frame

	void Update()
	{
		if (finished) return;
		if (!launched) {
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f) return;
			Begin();
			if (finished) return;
			elapsed = -delayLeft;
		}
		else {
			if (!isRunning) return;
			elapsed += Time.deltaTime;
		}

		bool done = false;
		if (duration <= 0f) {
			done = loopType == LoopType.none;
			elapsed = 0f;
		}
		else if (elapsed >= duration) {
			if (loopType == LoopType.none) done = true;
			else elapsed %= duration;
		}

		if (done) ApplyEnd();
		else {
			float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 0f;
			Apply(p);
		}
		if (finished) return;
		Callback("onupdate", type == "value" ? CurrentValue() : null);
		if (done && !finished) {
			finished = true;
			isRunning = false;
			Callback("oncomplete", null);
			Destroy(this);
		}
	}

	void Dispose()
	{
		finished = true;
		isRunning = false;
		Destroy(this);
	}

	/// <summary>Takes the start values when the delay is over, ends older tweens of the same type on
	/// the object, and calls onstart.</summary>
	void Begin()
	{
		launched = true;
		isRunning = true;
		if (type != "value" && type != "punch" && type != "shake") {
			foreach (iTween other in GetComponents<iTween>()) {
				if (other != this && other.launched && !other.finished && other.type == type) other.Dispose();
			}
		}

		Transform t = transform;
		float span = 0f;
		switch (type) {
		case "move":
			fromVector = isLocal ? t.localPosition : t.position;
			if (method == "by") {
				Quaternion axes = isLocal ? t.localRotation : t.rotation;
				toVector = fromVector + axes * GetAmount(Vector3.zero);
			}
			else toVector = GetVector("position", fromVector, v => isLocal ? v.localPosition : v.position);
			finalVector = toVector;
			span = (toVector - fromVector).magnitude;
			break;
		case "rotate":
			if (method == "to") {
				fromVector = isLocal ? t.localEulerAngles : t.eulerAngles;
				finalVector = GetVector("rotation", fromVector, v => isLocal ? v.localEulerAngles : v.eulerAngles);
				toVector = ShortestTurn(fromVector, finalVector);
				span = (toVector - fromVector).magnitude;
			}
			else {
				startRotation = t.localRotation;
				toVector = GetAmount(Vector3.zero) * (method == "by" ? 360f : 1f);
				span = toVector.magnitude;
			}
			break;
		case "look":
			fromVector = t.eulerAngles;
			object look = args["looktarget"];
			Vector3 point = look is Transform ? ((Transform)look).position : look is Vector3 ? (Vector3)look : t.position + t.forward;
			finalVector = Quaternion.LookRotation(point - t.position).eulerAngles;
			if (args["axis"] is string) {
				string axis = ((string)args["axis"]).ToLowerInvariant();
				if (axis != "x") finalVector.x = fromVector.x;
				if (axis != "y") finalVector.y = fromVector.y;
				if (axis != "z") finalVector.z = fromVector.z;
			}
			toVector = ShortestTurn(fromVector, finalVector);
			span = (toVector - fromVector).magnitude;
			break;
		case "scale":
			fromVector = t.localScale;
			toVector = finalVector = GetVector("scale", fromVector, v => v.localScale);
			span = (toVector - fromVector).magnitude;
			break;
		case "value":
			object from = args["from"], to = args["to"];
			valueType = ValueType(from) ?? ValueType(to) ?? typeof(float);
			fromValue = ToVector4(from);
			toValue = ToVector4(to);
			Vector4 d = toValue - fromValue;
			span = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z + d.w * d.w);
			break;
		case "color":
			colorRenderer = GetComponent<Renderer>();
			Color start = colorRenderer != null ? colorRenderer.material.color : Color.white;
			Color end = args["color"] is Color ? (Color)args["color"] : start;
			end = new Color(GetFloat("r", end.r), GetFloat("g", end.g), GetFloat("b", end.b), GetFloat("a", end.a));
			fromValue = start;
			toValue = end;
			break;
		case "audio":
			audioSource = args["audiosource"] as AudioSource ?? GetComponent<AudioSource>();
			if (audioSource != null) {
				fromValue = new Vector4(audioSource.volume, 0f, 0f, 0f);
				toValue = new Vector4(GetFloat("volume", audioSource.volume), 0f, 0f, 0f);
			}
			break;
		case "punch":
		case "shake":
			toVector = GetAmount(Vector3.zero);
			lastOffset = Vector3.zero;
			break;
		}
		if (args.ContainsKey("speed") && !args.ContainsKey("time")) {
			float speed = GetFloat("speed", 0f);
			if (speed > 0f) duration = span / speed;
		}
		Callback("onstart", null);
	}

	/// <summary>Sets the property at eased fraction p of the tween (0 = start, 1 = end).</summary>
	void Apply(float p)
	{
		float e = Ease(easeType, p);
		Transform t = transform;
		switch (type) {
		case "move":
			Vector3 at = fromVector + (toVector - fromVector) * e;
			if (isLocal) t.localPosition = at; else t.position = at;
			break;
		case "rotate":
			if (method == "to") SetEuler(fromVector + (toVector - fromVector) * e, isLocal);
			else t.localRotation = startRotation * Quaternion.Euler(toVector * e);
			break;
		case "look":
			SetEuler(fromVector + (toVector - fromVector) * e, false);
			break;
		case "scale":
			t.localScale = fromVector + (toVector - fromVector) * e;
			break;
		case "value":
			currentValue = fromValue + (toValue - fromValue) * e;
			break;
		case "color":
			if (colorRenderer != null) colorRenderer.material.color = fromValue + (toValue - fromValue) * e;
			break;
		case "audio":
			if (audioSource != null) {
				audioSource.volume = fromValue.x + (toValue.x - fromValue.x) * e;
			}
			break;
		case "punch":
			SetOffset(toVector * Punch(p));
			break;
		case "shake":
			float left = 1f - p;
			SetOffset(new Vector3(UnityEngine.Random.Range(-1f, 1f) * toVector.x, UnityEngine.Random.Range(-1f, 1f) * toVector.y, UnityEngine.Random.Range(-1f, 1f) * toVector.z) * left);
			break;
		}
	}

	/// <summary>Sets the property exactly to its end value.</summary>
	void ApplyEnd()
	{
		Transform t = transform;
		switch (type) {
		case "move":
			if (isLocal) t.localPosition = finalVector; else t.position = finalVector;
			break;
		case "rotate":
			if (method == "to") SetEuler(finalVector, isLocal);
			else t.localRotation = startRotation * Quaternion.Euler(toVector);
			break;
		case "look":
			SetEuler(finalVector, false);
			break;
		case "scale":
			t.localScale = finalVector;
			break;
		case "value":
			currentValue = toValue;
			break;
		case "color":
			if (colorRenderer != null) colorRenderer.material.color = toValue;
			break;
		case "audio":
			if (audioSource != null) {
				audioSource.volume = toValue.x;
			}
			break;
		case "punch":
		case "shake":
			SetOffset(Vector3.zero);
			break;
		}
	}

	/// <summary>Moves or turns the object by an offset from where it would be without this punch or
	/// shake, so offsets of several tweens add up and each returns to zero.</summary>
	void SetOffset(Vector3 offset)
	{
		Transform t = transform;
		if (method == "position") t.position = t.position - lastOffset + offset;
		else t.localEulerAngles = t.localEulerAngles - lastOffset + offset;
		lastOffset = offset;
	}

	void SetEuler(Vector3 euler, bool local)
	{
		if (local) transform.localRotation = Quaternion.Euler(euler);
		else transform.rotation = Quaternion.Euler(euler);
	}

	object CurrentValue()
	{
		Vector4 v = currentValue;
		if (valueType == typeof(Color)) return (Color)v;
		if (valueType == typeof(Vector3)) return (Vector3)v;
		if (valueType == typeof(Vector2)) return new Vector2(v.x, v.y);
		return v.x;
	}

	void Callback(string key, object value)
	{
		string methodName = args[key] as string;
		if (string.IsNullOrEmpty(methodName)) return;
		object target = args[key + "target"];
		GameObject receiver = target is Component ? ((Component)target).gameObject : target as GameObject;
		if ((object)receiver == null) receiver = gameObject;
		if (receiver == null) return;
		if (value == null) value = args[key + "params"];
		receiver.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
	}

	// ---------------------------------------------------------------- arguments

	float GetFloat(string key, float fallback)
	{
		object value = args[key];
		if (value is IConvertible && !(value is string)) return Convert.ToSingle(value);
		return fallback;
	}

	/// <summary>The "amount" vector, or its x, y and z given one by one.</summary>
	Vector3 GetAmount(Vector3 fallback)
	{
		Vector3 v = args["amount"] is Vector3 ? (Vector3)args["amount"] : fallback;
		return new Vector3(GetFloat("x", v.x), GetFloat("y", v.y), GetFloat("z", v.z));
	}

	/// <summary>A target given as a Vector3 (or Transform) under key, or by x, y and z one by one, the
	/// rest taken from current.</summary>
	Vector3 GetVector(string key, Vector3 current, Func<Transform, Vector3> read)
	{
		object value = args[key];
		Vector3 v = current;
		if (value is Vector3) v = (Vector3)value;
		else if (value is Transform) v = read((Transform)value);
		else if (value is Quaternion) v = ((Quaternion)value).eulerAngles;
		return new Vector3(GetFloat("x", v.x), GetFloat("y", v.y), GetFloat("z", v.z));
	}

	static Vector3 ShortestTurn(Vector3 from, Vector3 to)
	{
		return new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
	}

	static float DeltaAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		else if (d < -180f) d += 360f;
		return d;
	}

	static Type ValueType(object value)
	{
		if (value is Color) return typeof(Color);
		if (value is Vector3) return typeof(Vector3);
		if (value is Vector2) return typeof(Vector2);
		if (value is IConvertible && !(value is string)) return typeof(float);
		return null;
	}

	static Vector4 ToVector4(object value)
	{
		if (value is Color) return (Color)value;
		if (value is Vector3) return (Vector3)value;
		if (value is Vector2) return new Vector4(((Vector2)value).x, ((Vector2)value).y, 0f, 0f);
		if (value is IConvertible && !(value is string)) return new Vector4(Convert.ToSingle(value), 0f, 0f, 0f);
		return new Vector4(0f, 0f, 0f, 0f);
	}

	// ---------------------------------------------------------------- easing

	/// <summary>The punch curve: out to 1, back and forth, dying away to 0 at the end.</summary>
	static float Punch(float p)
	{
		return (float)(Math.Sin(5.0 * Math.PI * p) * (1.0 - p));
	}

	/// <summary>The eased fraction for fraction p of the time (Robert Penner's equations).</summary>
	static float Ease(EaseType ease, float p)
	{
		double t = p;
		switch (ease) {
		case EaseType.linear: return p;
		case EaseType.easeOutQuad: return (float)(t * (2 - t));
		case EaseType.easeInCubic: return (float)(t * t * t);
		case EaseType.easeOutExpo: return t >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * t));
		case EaseType.easeInBounce: return 1f - Bounce(1 - t);
		case EaseType.easeOutBounce: return Bounce(t);
		}
		return p;
	}

	static float Bounce(double t)
	{
		const double n = 7.5625, d = 2.75;
		if (t < 1 / d) return (float)(n * t * t);
		if (t < 2 / d) { t -= 1.5 / d; return (float)(n * t * t + 0.75); }
		if (t < 2.5 / d) { t -= 2.25 / d; return (float)(n * t * t + 0.9375); }
		t -= 2.625 / d;
		return (float)(n * t * t + 0.984375);
	}
}
