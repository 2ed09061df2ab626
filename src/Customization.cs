/*
 * Recolors one material slot, chosen by Index, on BodyMesh's renderer, using one of eight fixed
 * RGB colors picked by SetCarColor.
 */
using UnityEngine;

public class Customization : MonoBehaviour {

	public GameObject BodyMesh;
	public int Index;

	// Use this for initialization
	void Start () {

		// Logs the grey color constant at start-up.
		Debug.Log(Color.grey);
	
	}
	public void SetCarColor(int ColorIndex_){
		
		// Indexes 0 to 7 each set a hard-coded color, and any other value leaves the material
		// unchanged. Index must be a valid slot in the renderer's materials array.
		if(ColorIndex_==0){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0.47058824f,0f,0f);
		}
		else if(ColorIndex_==1){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(1f,0.435f,0f);
		}
		else if(ColorIndex_==2){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0.44705883f,0.44705883f,0.44705883f);
		}
		else if(ColorIndex_==3){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0.09411765f,0.2509804f,1f);
		}
		else if(ColorIndex_==4){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0f,0f,0f);
		}
		else if(ColorIndex_==5){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0.6431373f,0.60784316f,0f);
		}
		else if(ColorIndex_==6){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0f,0.576f,0f);
		}
		else if(ColorIndex_==7){
			
			BodyMesh.GetComponent<Renderer>().materials[Index].color = new Color(0f,0.5372549f,1f);
		}
	}
}
