// Stand-in for the Google Analytics v3 plug-in, an analytics service that is not rebuilt: it keeps
// every hit it is sent in hits, one line each, so they can be read.
using System.Collections.Generic;
using UnityEngine;

public class HitBuilder
{
	public string description = string.Empty;
}

public class AppViewHitBuilder : HitBuilder { }
public class EventHitBuilder : HitBuilder { }
public class TimingHitBuilder : HitBuilder { }
public class ExceptionHitBuilder : HitBuilder { }
public class SocialHitBuilder : HitBuilder { }
public class TransactionHitBuilder : HitBuilder { }

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public List<string> hits = new List<string>();
	public bool sessionActive;

	public void StartSession() { sessionActive = true; }
	public void StopSession() { sessionActive = false; }
	/// <summary>
	/// Does nothing in this stub, unlike the plug-in, where DispatchHits sends the queued hits to
	/// Google Analytics.
	/// </summary>
	public void DispatchHits() { }

	public void LogScreen(string title) { hits.Add("screen " + title); }
	public void LogScreen(AppViewHitBuilder builder) { hits.Add("screen " + builder.description); }
	public void LogEvent(string category, string action, string label, long value) { hits.Add("event " + category + "/" + action + "/" + label + "/" + value); }
	public void LogEvent(EventHitBuilder builder) { hits.Add("event " + builder.description); }
	public void LogTiming(string category, long interval, string name, string label) { hits.Add("timing " + category + "/" + name + "/" + label + "/" + interval); }
	public void LogTiming(TimingHitBuilder builder) { hits.Add("timing " + builder.description); }
	public void LogException(string description, bool isFatal) { hits.Add("exception " + description + "/" + isFatal); }
	public void LogException(ExceptionHitBuilder builder) { hits.Add("exception " + builder.description); }
	public void LogSocial(string network, string action, string target) { hits.Add("social " + network + "/" + action + "/" + target); }
	public void LogSocial(SocialHitBuilder builder) { hits.Add("social " + builder.description); }
	/// <summary>
	/// Tax and shipping are taken but left out of the recorded line, unlike the plug-in, which
	/// sends them with the transaction.
	/// </summary>
	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
	{
		hits.Add("transaction " + transID + "/" + affiliation + "/" + revenue + "/" + currencyCode);
	}
	public void LogTransaction(TransactionHitBuilder builder) { hits.Add("transaction " + builder.description); }
}
