/*
 * Cycles a material through four textures, advancing one frame every 21 physics steps. After
 * frame4 is shown, frame resets to 0, so the next advance shows frame1 again.
 */
using UnityEngine;

public class HelpAnimScript : MonoBehaviour {
	private int frame = 0;
	public Texture2D frame1;
	public Texture2D frame2;
	public Texture2D frame3;
	public Texture2D frame4;
	
	private int delay = 0;
	
	void FixedUpdate () {
		delay++;
		
		if(delay > 20){
			delay = 0;
			frame++;
			if(frame == 1){
				renderer.material.mainTexture = frame1;
			}
			if(frame == 2){
				renderer.material.mainTexture = frame2;
			}
			if(frame == 3){
				renderer.material.mainTexture = frame3;
			}
			if(frame == 4){
				renderer.material.mainTexture = frame4;
				frame = 0;
			}
		}
	}
}
