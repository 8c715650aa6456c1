// Stand-in for the Google Play Games plugin's basic API: client configuration and the saved-game open options.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		readonly bool savingGames;

		PlayGamesClientConfiguration(bool savingGames) { this.savingGames = savingGames; }

		public bool IsSavingGames { get { return savingGames; } }

		public class Builder
		{
			bool savingGames;

			public Builder EnableSavedGames() { savingGames = true; return this; }

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(savingGames); }
		}
	}

	// Where an open reads from (the stand-in has one store, so every source reads it).
	public enum DataSource
	{
		ReadCacheOrNetwork
	}

	// How a conflict between two copies is settled (the stand-in keeps one copy, so none arise).
	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}
}
