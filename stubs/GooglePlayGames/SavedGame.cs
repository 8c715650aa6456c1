// Stand-in for the Google Play Games plugin's saved games: named slots (description + bytes) kept in a text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		Success,
		TimeoutError,
		InternalError,
		AuthenticationError,
		BadInputError
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		readonly bool descriptionUpdated;
		readonly string newDescription;

		SavedGameMetadataUpdate(bool descriptionUpdated, string newDescription)
		{
			this.descriptionUpdated = descriptionUpdated;
			this.newDescription = newDescription;
		}

		public bool IsDescriptionUpdated { get { return descriptionUpdated; } }
		public string UpdatedDescription { get { return newDescription; } }

		public class Builder
		{
			bool descriptionUpdated;
			string newDescription;

			public Builder WithUpdatedDescription(string description)
			{
				descriptionUpdated = true;
				newDescription = description;
				return this;
			}

			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(descriptionUpdated, newDescription); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	// A snapshot of one slot's metadata, handed to the callbacks.
	class SlotMetadata : ISavedGameMetadata
	{
		public string Filename { get; private set; }
		public string Description { get; private set; }

		public SlotMetadata(string filename, string description) { Filename = filename; Description = description; }

		public override string ToString() { return "saved game '" + Filename + "' (" + Description + ")"; }
	}

	class SavedGameClient : ISavedGameClient
	{
		class Slot
		{
			public string description = "";
			public byte[] data;     // null until first written
		}

		// Shared by every platform instance; null means not loaded from savedGamesPath yet.
		static Dictionary<string, Slot> slots;

		readonly PlayGamesPlatform platform;

		internal SavedGameClient(PlayGamesPlatform platform) { this.platform = platform; }

		internal static void ForgetSlots() { slots = null; }

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!platform.SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
			if (string.IsNullOrEmpty(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
			// Unlike the plugin, whose callbacks come later once the Play Games service answers,
			// the callback here runs before this method returns.
			callback(SavedGameRequestStatus.Success, Meta(filename, SlotFor(filename)));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!platform.SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
			if (metadata == null || string.IsNullOrEmpty(metadata.Filename) || updatedBinaryData == null)
			{
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			Slot slot = SlotFor(metadata.Filename);
			slot.data = (byte[]) updatedBinaryData.Clone();
			if (updateForMetadata.IsDescriptionUpdated) slot.description = updateForMetadata.UpdatedDescription ?? "";
			// Slots go to the local file that savedGamesPath names, not to the Play Games servers,
			// and every slot is rewritten on each commit.
			WriteFile();
			callback(SavedGameRequestStatus.Success, Meta(metadata.Filename, slot));
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			if (!platform.SignedIn) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
			if (metadata == null || string.IsNullOrEmpty(metadata.Filename)) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
			if (PlayGamesPlatform.readFails) { completedCallback(SavedGameRequestStatus.InternalError, null); return; }
			Slot slot = SlotFor(metadata.Filename);
			completedCallback(SavedGameRequestStatus.Success, slot.data == null ? null : (byte[]) slot.data.Clone());
		}

		static SlotMetadata Meta(string filename, Slot slot) { return new SlotMetadata(filename, slot.description); }

		static Slot SlotFor(string filename)
		{
			Load();
			Slot slot;
			if (!slots.TryGetValue(filename, out slot))
			{
				slot = new Slot();
				slots[filename] = slot;
			}
			return slot;
		}

		// File format, one line per slot: name TAB base64(description) TAB base64(data) or "-" if never written.
		static void Load()
		{
			if (slots != null) return;
			slots = new Dictionary<string, Slot>();
			string path = PlayGamesPlatform.savedGamesPath;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				Slot slot = new Slot();
				slot.description = Encoding.UTF8.GetString(Convert.FromBase64String(f[1]));
				slot.data = f[2] == "-" ? null : Convert.FromBase64String(f[2]);
				slots[f[0]] = slot;
			}
		}

		static void WriteFile()
		{
			string path = PlayGamesPlatform.savedGamesPath;
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, Slot> kv in slots)
			{
				lines.Add(kv.Key.Replace('\t', ' ').Replace('\n', ' ') + "\t"
					+ Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Value.description)) + "\t"
					+ (kv.Value.data == null ? "-" : Convert.ToBase64String(kv.Value.data)));
			}
			File.WriteAllLines(path, lines);
		}
	}
}
