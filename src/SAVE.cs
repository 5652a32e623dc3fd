/*
 * Component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class SAVE : MonoBehaviour {



	public virtual void Main () {
	
	}
	
	
}
