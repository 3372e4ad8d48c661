using UnityEngine;

[System.Serializable]
public class myBanner : MonoBehaviour {

	public TextMesh myText=null;
	// Use this for initialization


	public virtual void initMyText(string mytxt, Color mycolor, float mycharsize, int myfontsize){
		// Sets the text, colour and size of a banner made from the prefab.
		myText.text=mytxt;
		myText.color=mycolor;
		myText.characterSize=mycharsize;
		myText.fontSize=myfontsize;
	} // the instaciated prefab must handle all this, extreme emulation

	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
    public virtual void Main (){
	}
}
