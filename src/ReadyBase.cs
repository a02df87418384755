/*
 * Stores a ready state that starts at NORMAL and calls OnStateChange only on a real change, before
 * storing it, so overrides still see the old State.
 */
using UnityEngine;

public class ReadyBase : MonoBehaviour {
	
	public enum ReadyState{
		NORMAL = 0,
		READIED,
		HIDE
	}
	
	private ReadyState m_eState;
	
	public ReadyState State {
		get {
			return m_eState;
		}
		
		set {
			if(m_eState != value) {
				OnStateChange(value);
			}
			m_eState = value;
		}
	}
	protected virtual void OnStateChange(ReadyState state) {
	}
}
