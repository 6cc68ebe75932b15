/*
 * Builds the room item catalog and answers queries on it. Start waits for the download, then for
 * the sprite dictionary, then creates one RoomItem GameObject per JSON entry, keeping
 * RoomAssistant's IsLoadSprite false until all three finish. The order matters because each item
 * takes its sprite out of AssetBundleManager by name. While KEY_INIT is 1, each item's default
 * flags are written to PlayerPrefs, and the flag is set to 0 after a full pass. Queries filter by
 * type and by unlock level against the profile's current level, and index lookups use list
 * positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

namespace Room
{
	public class RoomItemContainer : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; other components read it and find null until this object has awoken.
		/// </summary>
		public static RoomItemContainer main;

		[ SerializeField ]
		TextAsset m_roomItemData;
		[ SerializeField ]
		AssetBundleManager assetBundleManager;

		[ SerializeField ]
		List< RoomItem > m_items = new List< RoomItem >();
		[ SerializeField ]
		RoomObjectManager m_roomObjectManager;
		List< Sprite > m_sprites = new List< Sprite >();

		/// <summary>
		/// 1 means item defaults still have to be saved; RoomItemLoadToFile sets it to 0 after a
		/// full pass.
		/// </summary>
		string KEY_INIT = "RoomItemContainerInit";
		
		//ローカルのアイテム一覧作成用辞書
		private Dictionary<string, PowerType> powertype = new Dictionary<string, PowerType>(){
			{ "Move", PowerType.MOVE },
			{ "Score", PowerType.SCORE },
		};
		private Dictionary<string, PowerLevel> powerlevel = new Dictionary<string, PowerLevel>(){
			{ "Level_1", PowerLevel.LEVEL_1 },
			{ "Level_2", PowerLevel.LEVEL_2 },
			{ "Level_3", PowerLevel.LEVEL_3 },
			{ "Level_4", PowerLevel.LEVEL_4 },
			{ "Level_5", PowerLevel.LEVEL_5 },
		};

		void Awake()
		{
			main = this;

			if( !PlayerPrefs.HasKey( KEY_INIT ) )
			{
				PlayerPrefs.SetInt( KEY_INIT, 1 );
			}
		}

		public IEnumerator Start()
		{
			RoomAssistant.main.IsLoadSprite = false;

			// Each step is awaited in order, because the sprites must be in the dictionary before
			// the items take them by name.
			yield return StartCoroutine( assetBundleManager.LoadAssetBundleCoroutine() );
			yield return StartCoroutine( assetBundleManager.Load() );
			yield return StartCoroutine( RoomItemLoadToFile() );

			RoomAssistant.main.IsLoadSprite = true;
		}

		void Update()
		{
			if( Input.GetKeyDown( KeyCode.E ) )
			{
				DebugReset();
			}
		}

		/// <summary>
		/// ゲームの現在の状態を初期化します
		/// </summary>
		public void DebugReset()
		{
			PlayerPrefs.SetInt( KEY_INIT, 1 );
			RoomItemLoadToFile();
			m_roomObjectManager.Init();
		}

		/// <summary>
		/// ファイルからロードしてアイテム一覧を生成
		/// </summary>
		IEnumerator RoomItemLoadToFile()
		{
			//一度リストから削除
			if( 0 != m_items.Count )
			{
				// Destroys the old item GameObjects so a rebuild does not leave duplicates under
				// this transform.
				m_items.ForEach( item => Destroy( item.gameObject ) );
				m_items.Clear();
			}

			List< object > allItemDic = Json.Deserialize(
					m_roomItemData.text ) as List< object >;

			// One struct is reused for every entry; assigning it to roomitem.Status copies the
			// value, so later entries do not change earlier items.
			RoomItemStatus status = default( RoomItemStatus );

			foreach( object i in allItemDic )
			{
				Dictionary< string, object > itemDic =
						i as Dictionary< string, object >;

				// Every field goes through ToString before parsing, so the JSON may hold numbers
				// or numeric strings; a missing key throws.
				status.ID = int.Parse( itemDic[ "ID" ].ToString() );
				status.objectType = itemDic[ "ObjectType" ].ToString();
				status.name = itemDic[ "Name" ].ToString();
				status.description = itemDic[ "Description" ].ToString();
				status.unlockLevel = int.Parse( itemDic[ "UnlockLevel" ].ToString() );
				status.isAdded = int.Parse( itemDic[ "IsAdded" ].ToString() );
				status.isUnlock = int.Parse( itemDic[ "IsUnlock" ].ToString() );
				status.isChecked = int.Parse( itemDic[ "IsChecked" ].ToString() );
				status.money = int.Parse( itemDic[ "Money" ].ToString() );
				status.diamond = int.Parse( itemDic[ "Diamond" ].ToString() );
				// Taking the sprite removes it from AssetBundleManager, so when two entries name
				// the same texture the second gets a 1x1 placeholder.
				status.sprite = assetBundleManager.GetSpriteFromAssetBundle(
							itemDic[ "Texture" ].ToString() );
				// PowerType or PowerLevel strings outside the two dictionaries above throw
				// KeyNotFoundException.
				status.powerType = powertype[itemDic[ "PowerType" ].ToString()];
				status.powerLevel = powerlevel[itemDic[ "PowerLevel" ].ToString()];
				status.rect.Set(
					float.Parse( itemDic[ "X" ].ToString() ),
					float.Parse( itemDic[ "Y" ].ToString() ),
					float.Parse( itemDic[ "Width" ].ToString() ),
					float.Parse( itemDic[ "Height" ].ToString() )
				);

			// Defaults are saved only while KEY_INIT is 1, so later launches keep the player's
			// stored flags.
			if( 1 == PlayerPrefs.GetInt( KEY_INIT ) )
				{
					status.Save();
				}

				GameObject item = new GameObject( status.name );

				item.transform.SetParent( transform );

				RoomItem roomitem = item.AddComponent< RoomItem >();

				roomitem.Status = status;
				roomitem.Init();

				m_items.Add( roomitem );

				// Spreads creation over frames; 40 entries take about 4 s.
				yield return new WaitForSeconds(0.1f);
			}

			PlayerPrefs.SetInt( KEY_INIT, 0 );
		}

		/// <summary>
		/// インデックス値でアイテムステータスを返す
		/// </summary>
		/// <returns>アイテム</returns>
		/// <param name="_index">指定取得したいインデックス値</param>
		public RoomItem Get( int _index )
		{
			// HasIndex only rejects indices at or past Count.
			if( !HasIndex( _index ) )
			{
				DebugErrorText( "ItemContainer.cs : 指定した要素がありません" + _index );
				return null;
			}

			return m_items[ _index ];
		}

		/// <summary>
		/// 解放済みのアイテムを返す
		/// </summary>
		/// <returns>アイテム</returns>
		public RoomItem[] GetAdded()
		{
			int currentLevel = ProfileAssistant.main.local_profile.current_level;
			var items = 
				from i in m_items 
			  where i.Status.unlockLevel < currentLevel && i.Status.isAdded == 0
			  select i;
			return items.ToArray();
		}

		/// <summary>
		/// 指定したオブジェクトタイプのアイテムステータスを返す
		/// </summary>
		/// <returns>アイテム</returns>
		/// <param name="_type">指定したいオブジェクトタイプ</param>
		public List< RoomItem  > Get( string _type )
		{
			int currentLevel = ProfileAssistant.main.local_profile.current_level;

			// all skips the type filter but keeps the unlock-level filter.
			if( _type == "all" )
			{
				return
					( from i in m_items
						where i.Status.unlockLevel < currentLevel
						select i ).ToList();
			}

			return
				( from i in m_items
					where i.Status.objectType == _type
						where i.Status.unlockLevel < currentLevel
						select i ).ToList();
		}

		/// <summary>
		/// 解放済みの現在装備している以外アイテムステータスの一軍を返す
		/// </summary>
		/// <returns>アイテム</returns>
		/// <param name="_type">指定したいオブジェクトタイプ</param>
		public List< RoomItem > GetNoCurrent( string _type )
		{
			int currentLevel = ProfileAssistant.main.local_profile.current_level;

			if( _type == "all" )
			{
				return
					( from i in m_items
						where i.Status.ID != RoomAssistant.main.CurrentID
						where i.Status.unlockLevel < currentLevel
						select i ).ToList();
			}

			return
				( from i in m_items
					where i.Status.objectType == _type
						where i.Status.ID != RoomAssistant.main.CurrentID
						where i.Status.unlockLevel < currentLevel
						select i ).ToList();
		}

		/// <summary>
		/// すべてのアイテムステータスを返す
		/// </summary>
		/// <returns>アイテム</returns>
		public List< RoomItem > GetAll()
		{
			// Returns the live list, so callers see later rebuilds and their own changes reach
			// this container.
			return m_items;
		}

		/// <summary>
		/// 指定したインデックス値があるか
		/// </summary>
		/// <returns>アイテム</returns>
		/// <param name="_index">インデックス値</param>
		public bool HasIndex( int _index )
		{
			// Negative values pass this check.
			if( m_items.Count <= _index )
			{
				return false;
			}
			return true;
		}

		void DebugErrorText( string _text )
		{
		}
	}
}
