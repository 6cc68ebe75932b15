/*
 * Wraps one room item's status. Each setter writes a single flag as 1 or 0 and saves the whole
 * status. Init reloads the saved status; ItemFrame calls it before drawing.
 */
using UnityEngine;

namespace Room
{
		public class RoomItem : MonoBehaviour
		{
				[SerializeField]
				RoomItemStatus m_status;

				public void Awake ()
				{
				}

				public void Init ()
				{
						m_status.Load ();
				}

				public void Added ()
				{
						m_status.isAdded = 1;
						m_status.Save ();
				}

				public void UnAdded ()
				{
						m_status.isAdded = 0;
						m_status.Save ();
				}

				public void UnlockItem ()
				{
						m_status.isUnlock = 1;
						m_status.Save ();
				}

				public void LockItem ()
				{
						m_status.isUnlock = 0;
						m_status.Save ();
				}

				public void Checked ()
				{
						m_status.isChecked = 1;
						m_status.Save ();
				}

				public void UnChecked ()
				{
						m_status.isChecked = 0;
						m_status.Save ();
				}

				/// <summary>
				/// The setter replaces the status without saving it.
				/// </summary>
				public RoomItemStatus Status {
						set { m_status = value; }
						get { return m_status; }
				}
		}
}
