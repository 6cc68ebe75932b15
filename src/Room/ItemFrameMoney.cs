/*
 * A text label with an icon, used for a price or an unlock level. Show and Hide toggle both
 * together and do nothing if either one is missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Room
{
		public class ItemFrameMoney : MonoBehaviour
		{
				[SerializeField]
				Text m_text;

				[SerializeField]
				Image m_image;

		void Awake ()
		{
				// Takes the first Text and Image found on this object or its children, overwriting
				// any inspector values.
				m_text = GetComponentInChildren<Text> ();
				m_image = GetComponentInChildren<Image> ();
		}

				public void Show ()
				{
						if (!m_text || !m_image) {
								return;
						}
						m_text.enabled = true;
						m_image.enabled = true;
				}

				public void Hide ()
				{
						if (!m_text || !m_image) {
								return;
						}
						m_text.enabled = false;
						m_image.enabled = false;
				}

				public void IsVisble (bool _flag)
				{
						if (!_flag) {
								Hide ();
								return;
						}

						Show ();

				}

		 public void SetText (int _num)
		 { 
			if (!m_text) { 
				return; 
			} 
			m_text.text = _num.ToString (); 
		} 
	} 
} 
