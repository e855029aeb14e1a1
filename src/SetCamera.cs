using UnityEngine;

[ExecuteInEditMode]
public class SetCamera : MonoBehaviour {
	
	public enum OPTIONS
	{
		KEEP_ASPECT = 0,
		FULLSCREEN = 1
	}

	public enum ORIENTATION
	{
		HORIZONTAL = 0,
		VERTICAL = 1
	}

	public Camera cam;
	public OPTIONS cameraOptions;
	public ORIENTATION orientation;

	public int designResolution = 1024;
	public bool clipMask = true; 
	private float iOSize;
	private Rect rect;
	private int lastWidth;
	private int lastHeight;
	
	void Start() {
		rect = cam.rect;
	}
	
	void Update() {
		if ( lastWidth != Screen.width || lastHeight != Screen.height ) { //update only if a resolution changed
			lastWidth = Screen.width;
			lastHeight = Screen.height;
			
			//set device aspect ratio
			float aspect = (float)Screen.width / Screen.height;
			
			//set target aspect ratio
			float targetAspect = aspect;
			
			//get current inverse target aspect ratio
			float inv_targetAspect = 1 / targetAspect;
			
			//calculate a new orthographic size from the design resolution
			float ortho = designResolution / 200f;
				
			float camera_aspect = 1;
			
			//setting new orthographic size for later use
			iOSize = ortho;
			
			//set rectangle of the camera to 0,0,1,1 (full screen)
			rect.x = 0;
			rect.y = 0;
			rect.width = 1;
			rect.height = 1;	
			
			//if keep aspect mode, let's find how to prepare the camera mode
			if(cameraOptions == OPTIONS.KEEP_ASPECT)
			{
				if(orientation == ORIENTATION.VERTICAL)
				{
					camera_aspect = targetAspect;
					
					//if with clipMask, then we adapt the viewrect to match the target aspect
					if(aspect > 1 && clipMask)
					{
						rect.width = inv_targetAspect;
						camera_aspect = 1;
					}
				}
				else //if orientation horizontal
				{			
					//setting camera aspect to device aspect & adjusting ortho
					//to match target aspect (best way to fill the screen)
					camera_aspect = targetAspect;
					ortho = inv_targetAspect * ortho;
					

					//if clipmask is activated we fit the camera rect based
					//on the target aspect inverse, and the camera to fit the screen
					if(aspect < 1 && clipMask)
					{				
						rect.height = aspect;
						ortho = iOSize;
						camera_aspect = 1;
					}				
				}
			}
			
			rect.x = (1-rect.width ) * .5f;
			rect.y = (1-rect.height) * .5f;
			
			
			cam.orthographicSize = ortho;
			cam.aspect = camera_aspect;			
			cam.rect = rect;
		}
	}
}
