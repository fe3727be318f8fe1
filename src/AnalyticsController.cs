/*
 * Keeps one persistent analytics object alive across scene loads and exposes static wrappers that
 * forward screen, event, timing, exception, social and transaction hits to its GoogleAnalyticsV3
 * component. The first instance to start claims the static slot and opens the session, and any
 * later copy destroys itself. The instance holding the slot dispatches pending hits and closes the
 * session when destroyed. Timings are kept as start times keyed by category, name and label joined
 * with dots, and a loading timing started before a scene change is closed and sent once the next
 * level loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AnalyticsController : MonoBehaviour {
	/// <summary>
	/// Set by the first Start; every static method below dereferences it, so they can only be
	/// called after that Start has run and before OnDestroy clears it.
	/// </summary>
	protected static AnalyticsController instance = null;

	public GoogleAnalyticsV3 googleAnalyticsObject;

	static public string[] scoreRange = {"0-50", "51-100", "101-150", "151-200",
		"201-250", "251-300", "301-400", "401-500", "> 500"};
	static public string[] coinRange = {"0-5", "6-10", "11-15", "16-20",
		"21-30", "31-40", "41-50", "> 50"};

	/// <summary>
	/// Holds at most one pending scene-load timing; StopLoadingTiming refuses to send anything when
	/// more than one is present.
	/// </summary>
	Dictionary<string, float> loadingTimingStartTime = new Dictionary<string, float>(1);
	Dictionary<string, float> timingStartTimes = new Dictionary<string, float>();

	// Use this for initialization
	protected virtual void Start () {
		if (instance == false) {
			// Keeping this object across loads is what lets OnLevelWasLoaded find the start time
			// recorded in the previous scene.
			DontDestroyOnLoad(gameObject);
			instance = this;
			googleAnalyticsObject.StartSession();
		} else if (instance != this) {
			Debug.LogWarning("There's already a AnalyticsController game object. Destroying this game object.");
			DestroyImmediate(gameObject);
		}
	}
	
	// Update is called once per frame
	protected virtual void Update() {
	}

	protected virtual void OnDestroy() {
		if (instance == this) {
			// Dispatching before StopSession flushes queued hits while the session is still open.
			googleAnalyticsObject.DispatchHits();
			googleAnalyticsObject.StopSession();
			// Clearing the slot lets a later controller claim it in its own Start.
			instance = null;
		}
	}

	void OnLevelWasLoaded (int level) {
		// After level loaded, stop loading timing.
		if (loadingTimingStartTime.Count > 0) {
			StopLoadingTiming();
		}
	}

	static public void LogScreen(AppViewHitBuilder builder) {
		instance.googleAnalyticsObject.LogScreen(builder);
	}
	
	static public void LogScreen(string title) {
		instance.googleAnalyticsObject.LogScreen(title);
	}

	static public void LogEvent(EventHitBuilder builder) {
		instance.googleAnalyticsObject.LogEvent(builder);
	}

	static public void LogEvent(string eventCategory, string eventAction, 
	                            string eventLabel, long value) {
		instance.googleAnalyticsObject.LogEvent(eventCategory, eventAction, eventLabel, value);
	}

	static public void LogTiming(TimingHitBuilder builder) {
		instance.googleAnalyticsObject.LogTiming(builder);
	}

	static public void LogTiming(string timingCategory, long timingInterval, string timingName, 
	                             string timingLabel) {
		instance.googleAnalyticsObject.LogTiming(timingCategory, timingInterval, 
		                                      timingName, timingLabel);
	}
	
	static public void LogException(ExceptionHitBuilder builder) {
		instance.googleAnalyticsObject.LogException(builder);
	}

	static public void LogException(string exceptionDescription, bool isFatal) {
		instance.googleAnalyticsObject.LogException(exceptionDescription, isFatal);
	}

	static public void LogSocial(SocialHitBuilder builder) {
		instance.googleAnalyticsObject.LogSocial(builder);
	}

	static public void LogSocial(string socialNetwork, string socialAction, 
	                             string socialTarget) {
		instance.googleAnalyticsObject.LogSocial(socialNetwork, socialAction, socialTarget);
	}
	
	static public void LogTransaction(TransactionHitBuilder builder) {
		instance.googleAnalyticsObject.LogTransaction(builder);
	}

	static public void LogTransaction(string transID, string affiliation, double revenue, double tax, 
	                                  double shipping, string currencyCode = "") {
		instance.googleAnalyticsObject.LogTransaction(transID, affiliation, revenue, 
		                                              tax, shipping, currencyCode);
	}

	static public void StartTiming(string timingCategory, string timingName, string timingLabel) {
		string key = ConstructTimingKey(timingCategory, timingName, timingLabel);
		// A start of the same category, name and label before StopTiming replaces the pending one.
		instance.timingStartTimes[key] = Time.realtimeSinceStartup;
	}

	static public void StopTiming(string timingCategory, string timingName, string timingLabel, bool isSendToAnalytics = true) {
		string key = ConstructTimingKey(timingCategory, timingName, timingLabel);
		// A stop without a matching start only logs a warning, and nothing is sent.
		if (instance.timingStartTimes.ContainsKey(key)) {
			float startTime = instance.timingStartTimes[key];
			// Interval is in milliseconds, so 1.234 s is sent as 1234, truncated toward zero.
			long timingInterval = (long)((Time.realtimeSinceStartup - startTime) * 1000f);
			// With isSendToAnalytics false the pending start is still removed, so the timing is
			// discarded.
			if (isSendToAnalytics) {
				LogTiming(timingCategory, timingInterval, timingName, timingLabel);
			}
			instance.timingStartTimes.Remove(key);
		} else {
			Debug.LogWarning("No timing with key: " + key + " doesn't exist!");
		}
	}

	// use for timing loading (only if destroyOnLoad is false).
	static public void StartLoadingTiming(string sceneSource, string sceneDestination) {
		// For source Menu and destination Game the key is Loading.MenuToGame.Menu, which
		// DeconstructTimingKey later splits back into category, name and label.
		string key = ConstructTimingKey("Loading", sceneSource + "To" + sceneDestination, sceneSource);
		// Add throws if the same source and destination pair is already pending, because the key
		// would repeat.
		instance.loadingTimingStartTime.Add(key, Time.realtimeSinceStartup);
	}
	
	static public void StopLoadingTiming() {
		// With two or more pending entries only an error is logged, and all entries remain.
		if (instance.loadingTimingStartTime.Count > 1) {
			Debug.LogError("loadingTimingStartTime has more than one entry. This should not be!"); 
		} else if (instance.loadingTimingStartTime.Count > 0) {
			// With exactly one entry, Last yields that single key.
			string key = instance.loadingTimingStartTime.Keys.Last();
			float startTime = instance.loadingTimingStartTime[key];
			long timingInterval = (long)((Time.realtimeSinceStartup - startTime) * 1000f);
			string timingCategory, timingName, timingLabel;
			DeconstructTimingKey(key, out timingCategory, out timingName, out timingLabel);
			LogTiming(timingCategory, timingInterval, timingName, timingLabel);
			instance.loadingTimingStartTime.Remove(key);
		}
	}

	// helper for constructing key for dictionary
	static string ConstructTimingKey(string timingCategory, string timingName, string timingLabel) {
		return timingCategory + "." + timingName + "." + timingLabel;
	}

	// helper for deconstructing key
	static void DeconstructTimingKey(string key, 
	                                 out string timingCategory, out string timingName, out string timingLabel) {
		char[] delimiterChars = { '.' };
		// Splitting Loading.MenuToGame.Menu on dots gives three words, mapped in order to
		// category, name and label.
		string[] words = key.Split(delimiterChars); 
		timingCategory = words[0];
		timingName = words[1];
		timingLabel = words[2];
	}
}
