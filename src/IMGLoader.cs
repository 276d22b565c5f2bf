/*
 * Downloads an image from a URL into the attached UI Image, spinning a preloader while it waits.
 * On a network or HTTP error it puts back the sprite the Image had at Awake. LoadIcon is started
 * by callers as a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class IMGLoader : MonoBehaviour
{
    [SerializeField] Transform preloader;
    public Image image;
    Sprite defaultSprite;

    private void Awake()
    {
	    image = GetComponent<Image>();
	    defaultSprite = image.sprite;
    }

    private void LoadIconLocal()
    {
	    if(preloader != null)
		    preloader.gameObject.SetActive(false);
    }

	internal IEnumerator LoadIcon(string url)
    {
	    print("Image Url : " + url);

	    // URLs shorter than three characters are skipped, leaving the current sprite and the
	    // preloader as they are.
	    if (url.Length <3) {
		    yield break;
	    }
        UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(url);
        // Started by name so the StopCoroutine("PlayLoading") calls below can stop it.
        StartCoroutine("PlayLoading");
        yield return uwr.SendWebRequest();
        StopCoroutine("PlayLoading");
        if (preloader != null)
            preloader.gameObject.SetActive(false);

        if (uwr.isNetworkError || uwr.isHttpError)
        {
            Debug.Log(uwr.error);
            StopCoroutine("PlayLoading");
            image.sprite = defaultSprite;
        }
        else
        {
            Texture2D texture = DownloadHandlerTexture.GetContent(uwr);
            // The sprite covers the whole texture, with its pivot at the centre.
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.preserveAspect = true;
            texture = null;
        }
        uwr.Dispose();
    }

    IEnumerator PlayLoading()
    {
        preloader.gameObject.SetActive(true);
        while (true)
        {
            // -180 degrees per second turns the preloader clockwise, half a turn each second.
            preloader.Rotate(new Vector3(0, 0, -180 * Time.deltaTime));
            yield return null;
        }
    }
}
