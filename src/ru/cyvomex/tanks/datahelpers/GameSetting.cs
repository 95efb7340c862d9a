/*
 * Stores the music and sound toggles in PlayerPrefs as one string, such as "music:1;sound:0;". The
 * single instance loads them on first access, and each setter writes both flags back at once.
 * Flags not found in storage keep their default of true.
 */
using System;
using System.Text;
using UnityEngine;

namespace ru.cyvomex.tanks.datahelpers
{
	public class GameSetting
	{
		private static readonly string PLAYER_PREFS_KEY_SETTING = "setting";

		private static GameSetting instance;

		private bool _isMusic = true;

		private bool _isSound = true;

		public bool IsMusic
		{
			get
			{
				return _isMusic;
			}
			set
			{
				_isMusic = value;
				Debug.Log("_isMusic=" + _isMusic);
				save();
			}
		}

		public bool IsSound
		{
			get
			{
				return _isSound;
			}
			set
			{
				_isSound = value;
				save();
			}
		}

		private GameSetting()
		{
			load();
		}

		private void load()
		{
			try
			{
				string stored = PlayerPrefs.GetString(PLAYER_PREFS_KEY_SETTING, string.Empty);
				string[] entries = stored.Split(';');
				foreach (string entry in entries)
				{
					if (entry.Length > 0)
					{
						// An entry without ':' throws when pair[1] is read. The catch logs it and
						// ends the loop, so any later entries are not read.
						string[] pair = entry.Split(':');
						if (pair[0].Equals("music"))
						{
							// Any value other than "1" reads as false.
							_isMusic = pair[1].Equals("1");
						}
						else if (pair[0].Equals("sound"))
						{
							_isSound = pair[1].Equals("1");
						}
					}
				}
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}

		public void save()
		{
			StringBuilder stringBuilder = new StringBuilder(20);
			stringBuilder.Append("music:").Append((!IsMusic) ? '0' : '1').Append(';');
			stringBuilder.Append("sound:").Append((!IsSound) ? '0' : '1').Append(';');
			PlayerPrefs.SetString(PLAYER_PREFS_KEY_SETTING, stringBuilder.ToString());
			PlayerPrefs.Save();
		}

		public static GameSetting Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameSetting();
				}
				return instance;
			}
		}
	}
}
