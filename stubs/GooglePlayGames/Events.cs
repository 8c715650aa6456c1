// Stand-in for the Google Play Games plugin's events client: counts each event in PlayGamesPlatform.events.
namespace GooglePlayGames.BasicApi.Events
{
	public interface IEventsClient
	{
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}

	class EventsClient : IEventsClient
	{
		readonly PlayGamesPlatform platform;

		internal EventsClient(PlayGamesPlatform platform) { this.platform = platform; }

		// Dropped while signed out.
		public void IncrementEvent(string eventId, uint stepsToIncrement)
		{
			if (!platform.SignedIn) return;
			uint old;
			PlayGamesPlatform.events.TryGetValue(eventId, out old);
			PlayGamesPlatform.events[eventId] = old + stepsToIncrement;
		}
	}
}
