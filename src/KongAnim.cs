/*
 * Forwards events from the boss's animated body: distance-scaled camera shake and sounds, a face
 * animation, and the two volleys on the linked KinkKong.
 */
using UnityEngine;

public class KongAnim : MonoBehaviour {
	public Animator AnimMorda;
	public KinkKong KongSkrypt;

	public void StukMAchine(){
		if (Master.instance != null) {
			float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);
			
			// Shake strength falls with distance: at 8 units it is 4/8 = 0.5.
			CameraT.instance.Shake(4/OdlOdPlay,1);
			AudioManager.instance.Audio3FromString("mechanical_002", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 50);
		}
	}

	/// <summary>
	/// Unlike KinkKong's version, Play is called without a layer or time, so the clip is not forced
	/// to restart from frame 0.
	/// </summary>
	public void MordaArgh(){
		
		AnimMorda.Play ("Morda");
		
		if (Master.instance != null) {
			float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);
			
			AudioManager.instance.Audio3FromString("Troll01_Groan_01", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 50);
		}
	}


	void FaceAtak(){
		KongSkrypt.FireFace ();
	}

	void ArmAtak(){
		KongSkrypt.FireArm ();
	}

	void SmiechStoi(){

	}
}
