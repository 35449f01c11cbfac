/*
 * Moves a steam puff straight up from its start position and loops it back, telling its SteamPipe
 * each time it wraps. InitSteam must run first to set the pipe, start position and speed.
 * UpdateMovement is then called each frame from outside with the player transform, which it
 * doesn't read. Steam from a secret entrance pipe doesn't move.
 */
using UnityEngine;

public class Steam : MonoBehaviour {
	public Transform buzzSound;
	public Transform steamFrame;
	private Vector3 moveVector = new Vector3(0,5.0f,0);
	private Vector3 steamStartPos;
	private Vector3 steamStartLocalScale;
	private bool movingUp = true;
	private float steamVelocityUp = 5.0f;
	private float steamVelocityUpEasy = 5f;
	private float steamVelocityUpMedium = 7f;
	private float steamVelocityUpHard = 8f;
	private float moveRadius = 6.0f;
	private float hardMoveRadius = 6.0f;
	private float easyMoveRadius = 7f;
	private float eelFrameDelay = 0.3f;
	private bool eelOn = true;
	private float eelFrameTimer = 0;
	public string steamID = string.Empty;
	private int collisionCount;
	private bool steamGrounded = false;
	private bool steamSoundDisabled = true;
	private SteamPipe steamPipe;
	
	/// <summary>
	/// The speed tiers use strict comparisons, so a score equal to a threshold takes the lower
	/// tier: above hard gives 8, above medium 7, otherwise 5 units per second. The radius is always
	/// the 7-unit easy value.
	/// </summary>
	public void InitSteam(Vector3 startPos, int currentScore, SteamPipe thePipe){
		steamPipe = thePipe;
		steamStartPos = startPos;
		if(currentScore > GlobalSettings.hardDifficultyScore){
			steamVelocityUp = steamVelocityUpHard;
		}else if(currentScore > GlobalSettings.mediumDifficultyScore){
			steamVelocityUp = steamVelocityUpMedium;
		}else{
			steamVelocityUp = steamVelocityUpEasy;
		}
		moveRadius = easyMoveRadius;
		moveVector.y = steamVelocityUp;
	}
	
	
	void Start () {
	}

	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
	}
	
	public bool IsVisible(){
		if(steamFrame.renderer.isVisible){
			return true;
		}
		return false;
	}
	
	public void GroundSteam(){
		steamGrounded = true;
	}
	
	public void DisableSteamSounds(){
		steamSoundDisabled = true;
	}
	
	public void EnableSteamSounds(){
		steamSoundDisabled = false;
	}
	
	/// <summary>
	/// Moves by moveVector times smoothDeltaTime. Once the puff is moveRadius above its start, it
	/// jumps back and the pipe shows its loaded frame; at 8 units per second and radius 7, each
	/// rise takes about 0.875 s.
	/// </summary>
	public void UpdateMovement(Transform thePlayer){
		if(steamPipe != null && steamPipe.IsSecretEntrancePipe()){return;}
		transform.position = new Vector3(transform.position.x + (moveVector.x * Time.smoothDeltaTime), 
											transform.position.y + (moveVector.y * Time.smoothDeltaTime),
										transform.position.z);
		float startY = steamStartPos.y;
		float currentY = transform.position.y;
		if(currentY - startY >= moveRadius){
			transform.position = steamStartPos;
			if(steamPipe != null){
				steamPipe.SetLoadedFrame();
			}
		}
	}
	
}
