/*
 * After a scene with build index 4 or higher loads, requests a medium-rectangle in-house ad and
 * shows it on every object tagged InhouseBanner.
 */
using MivirenLabs.Common.Core.InHouseAd;
using UnityEngine;
using UnityEngine.UI;

public class InHouseManager : MonoBehaviour
{
	private void OnLevelWasLoaded(int sceneindex)
	{
		if (sceneindex < 4) return;
		InHouseAd.Instance.LoadAd(AdSize.MediumRectangle, (Texture2D texture, string URL) => 
		{ 
			GameObject[] banner = GameObject.FindGameObjectsWithTag("InhouseBanner");
			foreach(var b in banner) {
				b.GetComponent<RawImage>().texture = texture;
				// Clicking a banner opens the URL delivered with its texture.
				b.GetComponent<Button>().onClick.AddListener(() => { Application.OpenURL(URL); });
			}
		});	
	}
}
