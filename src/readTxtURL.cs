using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//This class was coded to open URL which was saved in a folder which was hosted on a website
//This URL when Clicked renders redirects to other games and gives ways to monetize this free app
public class readTxtURL  : MonoBehaviour {
	public int rndNumber;
	public int rnd;

	public string iconURL;
	public string linkURL;
	public string appTitle;

	//To hold the childs of scroview
	public GameObject btnObject; // for Txt type display
	public GameObject btnObject1;
	public GameObject iconTex; // for Image type display


	public IEnumerator Start(){
		//References the function - which renders the rndCheck
		yield return StartCoroutine(rndCheck());
		StartCoroutine(Check());
	}

	public void Awake(){

	}

	//Opens the link URL saved in the variable (LINKURL) calls from this Class.
	public void onClickLink(){
		if (IsOpenableLink(linkURL)) {
			Application.OpenURL(linkURL);
		}
	}

	//Accepts only web and store links, the kinds of links this app opens itself
	private static bool IsOpenableLink(string url){
		System.Uri uri;
		// Null, empty or relative strings fail here, so a click before Check sets linkURL does
		// nothing.
		if (string.IsNullOrEmpty(url) || !System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)) {
			return false;
		}
		return uri.Scheme == System.Uri.UriSchemeHttp
			|| uri.Scheme == System.Uri.UriSchemeHttps
			|| uri.Scheme == "market";
	}


	//Function to load IMAGE from the URL
	IEnumerator LoadImage(string iconURL){
		WWW iconW = new WWW (iconURL);
		yield return iconW;

		if (iconW.isDone) {
			Sprite iconSprite = Sprite.Create (iconW.texture, new Rect (0, 0, iconW.texture.width, 
				iconW.texture.height), new Vector2 (50, 50));
			btnObject.GetComponent<Image> ().sprite = iconSprite;
			btnObject1.GetComponent<Image> ().sprite = iconSprite;
		}else{
			btnObject.SetActive(false); // Worst case scenario if the image is not loaded.
			btnObject1.SetActive(false);
		}
	}

	//Function to pick a random number below the count of game URLs
	IEnumerator rndCheck(){
		WWW r = new WWW ("http://www.promo-list.example/links.txt");
		yield return r;
		if (r.isDone) {
			if (r.bytesDownloaded > 0) {
				// links.txt holds the record count; the int range excludes the top, so 5 gives 0
				// to 4 and records are numbered from 0.
				rnd = int.Parse (r.text);
				rndNumber = Random.Range (0, rnd);
			}
			else {
				btnObject.SetActive(false); // Worst case scenario if the image is not loaded.
				btnObject1.SetActive(false);
			}
		} else {
			btnObject.SetActive(false); // Worst case scenario if the image is not loaded.
			btnObject1.SetActive(false);
		}
	}

	//Reads thru the text and splits them into 4 different stations using (|) symbol.
	//Differentiate number, Title, URL and Image
	//This function is the main code which processes and collates the data
	//using a given IF and RANDOM number to display the Title, Image and the wEBSITE
	IEnumerator Check()
	{		
		WWW w = new WWW ("http://www.promo-list.example/titles.txt");
		yield return w;
		if (w.isDone) {
			if (w.error != null) {
				Debug.Log ("Error .. " + w.error);
			} else {		
				// Records are split by ^ and fields by |, as number|title|link|icon; records with
				// fewer than four fields or a non-numeric number are skipped.
				string [] linesInFile = w.text.Split ('^');
				foreach (string line in linesInFile){
					string[] sectionInLine = line.Split ('|');
					int lineNumber;
					if (sectionInLine.Length < 4 || !int.TryParse(sectionInLine[0].Trim(), out lineNumber)) {
						continue;
					}
					// Each record matching the number overwrites the fields and starts its own
					// image load.
					if(rndNumber == lineNumber){
					appTitle = sectionInLine[1].Trim();
					linkURL = sectionInLine[2].Trim();
					iconURL = sectionInLine[3].Trim();
							StartCoroutine(LoadImage(iconURL));
					}
				}
			}
		} else {
			btnObject.SetActive(false); 
			btnObject1.SetActive(false);
		}
	}
}
