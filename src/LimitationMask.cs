using UnityEngine;

/// <summary>
/// Shows the child transforms only when the current level's
/// limitation is one of the chosen ones.
/// </summary>
public class LimitationMask : MonoBehaviour 
{
    public Limitation[] visibleMask;

	void OnEnable() {
		Refresh();
	}

	/// <summary>
	/// With no level profile or an empty visibleMask, all children are hidden.
	/// </summary>
	void Refresh() {
		if( LevelProfile.main == null ) {
			SetVisible( false );
			return;
		}
		bool v = false;
		foreach( Limitation m in visibleMask ) {
			if( m == LevelProfile.main.limitation ) {
				v = true;
				break;
			}
		}
		SetVisible( v );
	}

	void SetVisible( bool v ) {
		// Only direct children are toggled; this object stays active, and visibility is rechecked
		// only on enable.
		foreach( Transform t in transform ) {
			t.gameObject.SetActive( v );
		}
	}
}
