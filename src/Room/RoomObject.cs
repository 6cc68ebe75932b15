/*
 * Shows the chosen item for one object type as an Image and keeps that choice in PlayerPrefs.
 * Start restores the saved ID, or the first unlocked item of the type, then applies and saves it;
 * Init resets the choice to that first item. IDs are used as positions in RoomItemContainer's
 * list, and SetObject changes only the picture while SetObjectAndSave also stores the ID.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
	public class RoomObject : MonoBehaviour
	{
		[ SerializeField ]
		string m_type;

		int m_objectId;
		Image m_image;
		RoomItemContainer m_itemContainer;

		public string type{ get{ return m_type; } }
		public int id{ get{ return m_objectId; } }

		void Awake()
		{
			m_image = GetComponentInChildren< Image >();
		}

		void Start()
		{
			m_itemContainer = RoomItemContainer.main;
			Load();
			SetObjectAndSave( m_objectId );
		}

		public void Init()
		{
			var items = RoomItemContainer.main.Get( m_type );
			// Get returns only unlocked items of this type, so an empty result makes items[0]
			// throw; Load relies on the same rule.
			m_objectId = items[ 0 ].Status.ID;
			SetObjectAndSave( m_objectId );
		}

		/// <summary>
		/// オブジェクトを変更
		/// </summary>
		/// <param name="_id">変更したいオブジェクトID</param>
		public void SetObject( int _id )
		{
			if( m_itemContainer.HasIndex( _id ) )
			{
				m_objectId = _id;
				m_image.sprite = m_itemContainer.Get( m_objectId ).Status.sprite;
				EnablePreserveAspect();
			}
		}

		/// <summary>
		/// オブジェクトを変更して保存
		/// </summary>
		/// <param name="_id">変更したいオブジェクトID</param>
		public void SetObjectAndSave( int _id )
		{
			// Covers calls made before Start has set m_itemContainer.
			if(!m_itemContainer)
			{
				m_itemContainer = RoomItemContainer.main;
			}
			// An ID past the item list leaves both the picture and the saved value unchanged.
			if( m_itemContainer.HasIndex( _id ) )
			{
				m_objectId = _id;
				m_image.sprite = m_itemContainer.Get( m_objectId ).Status.sprite;
				EnablePreserveAspect();
				Save();
			}
		}

		/// <summary>
		/// 指定したタイプと一致するか
		/// </summary>
		/// <param name="_type">指定したいタイプ</param>
		public bool MatchType( string _type )
		{
			return m_type == _type;
		}

		string GetKey()
		{
			// One saved slot per type, e.g. RoomObjectBed.
			return "RoomObject" + m_type;
		}

		void Save()
		{
			PlayerPrefs.SetInt( GetKey(), m_objectId );
		}

		void Load()
		{
			if( !PlayerPrefs.HasKey( GetKey() ) )
			{
				var items = RoomItemContainer.main.Get( m_type );
				m_objectId = items[ 0 ].Status.ID;
				return ;
			}

			m_objectId = PlayerPrefs.GetInt( GetKey() );
		}

		void EnablePreserveAspect()
		{
			m_image.preserveAspect = true;
		}
	}
}
