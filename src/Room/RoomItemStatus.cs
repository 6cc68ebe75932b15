/*
 * Carries one room item's catalog data and three per-player flags; Save and Load keep the flags in
 * PlayerPrefs under keys built from ID and object type.
 */
using UnityEngine;

namespace Room
{
	[ System.Serializable ]
	public struct RoomItemStatus
	{
		public const string KEY_IS_ADDED = "adeed";
		public const string KEY_IS_UNLOCK = "unlock";
		public const string KEY_IS_CHECKED = "checked";

		public int ID;
		public string name;
		public string description;
		public string objectType;
		public int unlockLevel;
		public int isAdded;
		public int isUnlock;
		public int isChecked;
		public int money;
		public int diamond;
		public Sprite sprite;
		public PowerType powerType;
		public PowerLevel powerLevel;
		public Rect rect;

		/// <summary>
		/// _isNew is stored as isChecked; rect starts empty and is filled separately, as
		/// RoomItemContainer does.
		/// </summary>
		public RoomItemStatus( int _id, string _objectType, string _name, string _description, Sprite _sprite, int _unlockLevel, int _isUnlock = 0, int _isAdded = 0, int _isNew = 1, int _money = 0, int _diamond = 0, PowerType _powerType = PowerType.MOVE, PowerLevel _powerLevel = PowerLevel.LEVEL_1 )
		{
			ID = _id;
			objectType = _objectType;
			name = _name;
			description = _description;
			sprite = _sprite;
			unlockLevel = _unlockLevel;
			isAdded = _isAdded;
			isUnlock = _isUnlock;
			isChecked = _isNew;
			money = _money;
			diamond = _diamond;
			powerType = _powerType;
			powerLevel = _powerLevel;
			rect = new Rect( 0f, 0f, 0f, 0f );
		}

		public void Save()
		{
			// Keys join ID, type and suffix: ID 3 with type Bed writes 3Bedadeed, 3Bedunlock and
			// 3Bedchecked.
			PlayerPrefs.SetInt( GetKey() + KEY_IS_ADDED, isAdded );
			PlayerPrefs.SetInt( GetKey() + KEY_IS_UNLOCK, isUnlock );
			PlayerPrefs.SetInt( GetKey() + KEY_IS_CHECKED, isChecked );
		}

		public void Load()
		{
			// Missing keys read as 0; Load changes this struct, so it must run on a variable, not
			// on a copy returned by a property.
			isAdded = PlayerPrefs.GetInt( GetKey() + KEY_IS_ADDED );
			isUnlock = PlayerPrefs.GetInt( GetKey() + KEY_IS_UNLOCK );
			isChecked = PlayerPrefs.GetInt( GetKey() + KEY_IS_CHECKED );
		}

		string GetKey()
		{
			return ID + objectType;
		}
	}
}
