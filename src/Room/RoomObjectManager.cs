using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Room;

namespace Room
{
		public class RoomObjectManager : MonoBehaviour
		{

				public static RoomObjectManager Instance {
						get;
						set;
				}

				[SerializeField]
				List<RoomObject> m_roomObjects;

				void Awake ()
				{
						Instance = this;
				}

				void Start ()
				{
						GameObject roomObjects = GameObject.Find ("RoomObjects");
						// Collects every RoomObject below the RoomObjects scene object; this needs
						// that object to exist.
						m_roomObjects = roomObjects.transform.GetComponentsInChildren<RoomObject> ().ToList<RoomObject> ();

						// Tutorial Init
						if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
								// On the first room tutorial, the room objects are reset so the tutorial
								// starts from a fresh state.
								Init ();
						}
				}

				// 初期化
				public void Init ()
				{
						m_roomObjects.ForEach ((RoomObject roomObject) => {
								roomObject.Init ();
						});
				}

				void Update ()
				{

				}

				/// <summary>
				/// Places the current item on every room object that takes its type, without
				/// saving.
				/// </summary>
				public void SetObject ()
				{
						int id = RoomAssistant.main.CurrentID;
						string type = RoomAssistant.main.CurrentType;

						foreach (RoomObject roomObject in m_roomObjects) {
								if (roomObject.MatchType (type)) {
										roomObject.SetObject (id);
								}
						}
				}

				/// <summary>
				/// Same as SetObject, but each object also saves the placement.
				/// </summary>
				public void SetObjectAndSave ()
				{
						int id = RoomAssistant.main.CurrentID;
						string type = RoomAssistant.main.CurrentType;
						// The saved item is the one that Cancel puts back.
						RoomAssistant.main.PreviouseID = id;
		
						foreach (RoomObject roomObject in m_roomObjects) {
								if (roomObject.MatchType (type)) {
										roomObject.SetObjectAndSave (id);
								}
						}
				}
		}
}
