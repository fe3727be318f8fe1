// Stand-in for the Soomla Profile plug-in, a sign-in and sharing service that is not rebuilt:
// initialising, logging in and posting succeed (a login is cancelled, as a player cancels it, only
// while a test's own call sets SoomlaProfile.CancelsLoginForTests), answer a frame later as the
// service would, and keep what was posted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK, TWITTER, GOOGLE }
	public enum SocialActionType { UPDATE_STATUS, UPDATE_STORY }

	public class UserProfile
	{
		public Provider Provider;
		public string Username;
	}

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate { };
		public static Action<UserProfile, string> OnLoginFinished = delegate { };
		public static Action<Provider, string, string> OnLoginFailed = delegate { };
		public static Action<Provider, string> OnLoginCancelled = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionFinished = delegate { };
		public static Action<Provider, SocialActionType, string, string> OnSocialActionFailed = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionCancelled = delegate { };
	}

	public static class SoomlaProfile
	{
		public static List<string> posts = new List<string>();
		static Dictionary<Provider, UserProfile> profiles = new Dictionary<Provider, UserProfile>();
		public static bool CancelsLoginForTests;

		public static void Initialize() { Engine.Later(() => ProfileEvents.OnSoomlaProfileInitialized()); }

		public static bool IsLoggedIn(Provider provider) { return profiles.ContainsKey(provider); }

		public static void Login(Provider provider)
		{
			Engine.Later(() =>
			{
				if (CancelsLoginForTests) { ProfileEvents.OnLoginCancelled(provider, string.Empty); return; }
				// Every login here gives the same fixed username, unlike the service, which stores
				// the profile the provider returns for the player.
				profiles[provider] = new UserProfile { Provider = provider, Username = "player" };
				ProfileEvents.OnLoginFinished(profiles[provider], string.Empty);
			});
		}

		public static UserProfile GetStoredUserProfile(Provider provider)
		{
			UserProfile profile;
			return profiles.TryGetValue(provider, out profile) ? profile : null;
		}

		/// <summary>
		/// Caption, description and picture are ignored in this stub, unlike Soomla, which posts
		/// them as part of the story.
		/// </summary>
		public static void UpdateStory(Provider provider, string message, string name, string caption, string description,
			string link, string picture, string payload)
		{
			Post(provider, SocialActionType.UPDATE_STORY, message + " | " + name + " | " + link, payload);
		}

		public static void UpdateStatus(Provider provider, string status, string payload)
		{
			Post(provider, SocialActionType.UPDATE_STATUS, status, payload);
		}

		static void Post(Provider provider, SocialActionType action, string text, string payload)
		{
			Engine.Later(() =>
			{
				posts.Add(provider + ": " + text);
				ProfileEvents.OnSocialActionFinished(provider, action, payload);
			});
		}
	}
}
