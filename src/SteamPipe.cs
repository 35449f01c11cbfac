/*
 * Shows a pipe as empty or loaded and times how long it stays loaded. Steam calls SetLoadedFrame
 * each time its puff wraps. UpdateMovement, called each frame from outside, then counts
 * pipeLoadedDelay and switches back to empty, playing the steam sound if sound is on and pipe
 * sounds were enabled. A secret entrance pipe has its fire collider off and skips the timer.
 */
using UnityEngine;

public class SteamPipe : MonoBehaviour {
	public Transform pipeEmptyFrame;
	public Transform pipeLoadedFrame;
	public Transform steamSound;
	public Transform steamPipeFireCollider;
	public string pipeID = string.Empty;
	private bool pipeLoaded;
	private float pipeLoadedTimer;
	private float pipeLoadedDelay = 0.5f;
	private bool steamSoundDisabled = true;
	private bool secretEntrance;
	
	private void UpdateFrame(){
		if(pipeLoaded){
			Helpers.HideItem(pipeEmptyFrame);
			Helpers.ShowItem(pipeLoadedFrame);
		}else{
			Helpers.ShowItem(pipeEmptyFrame);
			Helpers.HideItem(pipeLoadedFrame);
		}
	}
	
	public bool IsSecretEntrancePipe(){
		return secretEntrance;
	}
	
	public void InitSteamPipe(Vector3 pos, int flyCount){
		InitSteamPipe(pos, flyCount, false);
	}
	
	/// <summary>
	/// Resets to the empty frame. The delay tiers use strict comparisons: above hard gives 0.25 s,
	/// above medium 0.35 s, otherwise 0.5 s.
	/// </summary>
	public void InitSteamPipe(Vector3 pos, int flyCount, bool secretEntrance){
		this.secretEntrance = secretEntrance;
		transform.position = pos;
		pipeLoaded = false;
		UpdateFrame();
		if(flyCount > GlobalSettings.hardDifficultyScore){
			pipeLoadedDelay = 0.25f;
		}else if(flyCount > GlobalSettings.mediumDifficultyScore){
			pipeLoadedDelay = 0.35f;
		}else{
			pipeLoadedDelay = 0.5f;
		}
		if(secretEntrance){
			steamPipeFireCollider.collider.enabled = false;
		}else{
			steamPipeFireCollider.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// True when either frame's renderer is visible to any camera.
	/// </summary>
	public bool IsVisible(){
		if(pipeEmptyFrame.renderer.isVisible || pipeLoadedFrame.renderer.isVisible){
			return true;
		}
		return false;
	}
	
	public void DisableSteamPipeSounds(){
		steamSoundDisabled = true;
	}
	
	public void EnableSteamPipeSounds(){
		steamSoundDisabled = false;
	}
	
	/// <summary>
	/// Calling this while already loaded doesn't restart pipeLoadedTimer.
	/// </summary>
	public void SetLoadedFrame(){
		pipeLoaded = true;
		UpdateFrame();
	}
	
	public void SetUnloadedFrame(){
		pipeLoaded = false;
		UpdateFrame();
	}
	
	/// <summary>
	/// The timer runs only while the pipe is loaded and resets to 0 on unload. Pipe sounds start
	/// disabled until EnableSteamPipeSounds is called.
	/// </summary>
	public void UpdateMovement(Transform thePlayer){
		if(secretEntrance){return;}
		if(pipeLoaded){
			pipeLoadedTimer += Time.smoothDeltaTime;
			if(pipeLoadedTimer >= pipeLoadedDelay){
				pipeLoadedTimer = 0;
				pipeLoaded = false;
				UpdateFrame();
				if(GlobalSettings.soundEnabled && !steamSoundDisabled){
					steamSound.audio.Play();
				}
			}
		}
	}
	
}
