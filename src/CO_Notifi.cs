/*
 * Loads an XML feed of games, each with a name, an image file name and a link per store, into
 * Notifi through XmlSerializer. Publicity sits on a renderer named "popup" under a shared parent.
 * On its first ShowPopup it reads the feed, keeps the entry whose name equals gameName, downloads
 * that entry's image as its texture and caches the entry. The sibling components PopupShow,
 * PopupExit and PopupMarket each find that "popup" child on a touch or click: one shows the popup,
 * one hides it, and one opens a store link. GetGame returns null until an entry has been cached.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections;
[XmlRoot("notifi")]
[Serializable]
public class Notifi
{
	/// <summary>
	/// Read from a &lt;games&gt; element holding &lt;Game&gt; items; if the element is absent the
	/// list stays null, which ShowPopup checks.
	/// </summary>
	[XmlArray("games"), XmlArrayItem("Game")]
	public List<Game> games;

	public Notifi()
	{
	}
}
[Serializable]
public class Game
{
	/// <summary>
	/// Compared with Publicity.gameName to choose the entry to show.
	/// </summary>
	[XmlAttribute("name")]
	public string Name;
	public Image image;
	public Url url;

	public Game()
	{
	}
}
[Serializable]
public class Image
{
	[XmlAttribute("fileName")]
	public string fileName;

	public Image()
	{
	}
}
[Serializable]
public class PopupExit : MonoBehaviour
{
	public PopupExit()
	{
	}

	public virtual void Update()
	{
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		while (num < length)
		{
			// A touch counts as a press only when it begins and a ray from the main camera hits
			// this object's own collider; mouse clicks reach OnMouseDown directly through Unity.
			if (touches[num].phase == TouchPhase.Began)
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touches[num].position);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider == this.collider)
				{
					OnMouseDown();
				}
			}
			num++;
		}
		// Escape, which Unity also raises for the Android Back button, closes the popup as well.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnMouseDown();
		}
	}

	public virtual void OnMouseDown()
	{
		// The popup is the sibling named "popup" under this object's parent.
		Transform popup = this.transform.parent.FindChild("popup");
		Publicity publicity = popup.GetComponent(typeof(Publicity)) as Publicity;
		publicity.HidePopup();
	}

	public virtual void Main()
	{
	}
}
[Serializable]
public class PopupMarket : MonoBehaviour
{
	public ShopVersion shopVersion;

	public PopupMarket()
	{
	}

	public virtual void Update()
	{
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		while (num < length)
		{
			if (touches[num].phase == TouchPhase.Began)
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touches[num].position);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider == this.collider)
				{
					OnMouseDown();
				}
			}
			num++;
		}
	}

	public virtual void OnMouseDown()
	{
		Transform popup = this.transform.parent.FindChild("popup");
		Publicity publicity = popup.GetComponent(typeof(Publicity)) as Publicity;
		Game game = publicity.GetGame();
		ShopVersion shopVersion = this.shopVersion;
		// Opens the cached game's link for the store chosen in shopVersion.
		if (shopVersion == ShopVersion.ios) Application.OpenURL(game.url.ios);
		else if (shopVersion == ShopVersion.android) Application.OpenURL(game.url.googleplay);
		else if (shopVersion == ShopVersion.microsoft) Application.OpenURL(game.url.microsoftstore);
		else if (shopVersion == ShopVersion.amazon) Application.OpenURL(game.url.amazon);
	}

	public virtual void Main()
	{
	}
}
[Serializable]
public enum ShopVersion
{
	ios,
	android,
	microsoft,
	amazon
}
[Serializable]
public class PopupShow : MonoBehaviour
{
	public PopupShow()
	{
	}

	public virtual void Update()
	{
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		while (num < length)
		{
			if (touches[num].phase == TouchPhase.Began)
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touches[num].position);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider == this.collider)
				{
					OnMouseDown();
				}
			}
			num++;
		}
	}

	public virtual void OnMouseDown()
	{
		Transform popup = this.transform.parent.FindChild("popup");
		Publicity publicity = popup.GetComponent(typeof(Publicity)) as Publicity;
		StartCoroutine(publicity.ShowPopup());
	}

	public virtual void Main()
	{
	}
}
[Serializable]
public class Publicity : MonoBehaviour
{
	/// <summary>
	/// The cached feed entry; once it is set, later ShowPopup calls skip the download.
	/// </summary>
	private Game game;

	public Publicity()
	{
	}
	[NonSerialized]
	private static string httpPath = "https://lanriza.example/x/";
	[NonSerialized]
	private static string gameName = "HurryUp";

	[AddComponentMenu("Script/Popup/Publicity")]
	public virtual void Start()
	{
		this.renderer.enabled = false;
	}

	public virtual IEnumerator ShowPopup()
	{
		if(game != null) {
			this.transform.parent.animation.Play();
			this.renderer.enabled = true;
			yield break;
		}
		XmlTextReader xmlReader = null;
		try
		{
			xmlReader = new XmlTextReader(httpPath + "x.xml");
			// A null resolver stops the reader from fetching external DTDs or entities that the
			// feed names.
			xmlReader.XmlResolver = null;
		}
		catch( System.Exception )
		{
			// If the reader can't be created, the popup stays hidden.
			yield break;	
		}
		yield return xmlReader;
		XmlSerializer serial = new XmlSerializer(typeof(Notifi));
		Notifi docs;
		try
		{
			docs = serial.Deserialize(xmlReader) as Notifi;
		}
		finally
		{
			// The reader is closed even when deserialization throws; the exception then ends the
			// coroutine.
			xmlReader.Close();
		}
		if(docs != null && docs.games != null) {
			IEnumerator gameIterator = docs.games.GetEnumerator();
			while (gameIterator.MoveNext())
			{
				object obj = gameIterator.Current;
				if(!(obj is Game))
					obj = (Game)System.Convert.ChangeType(obj,typeof(Game));
				Game g = (Game)obj;
				// The first entry with a matching name wins, and the loop stops there.
				if(g.Name == Publicity.gameName) {
					WWW imageFile = new WWW(httpPath + g.image.fileName);
					yield return imageFile;
					// A failed image download ends the coroutine without caching, so the next call
					// reads the feed again.
					if(!string.IsNullOrEmpty(imageFile.error))
						yield break;
					this.renderer.material.mainTexture = imageFile.texture;
					this.game = g;
					break;
				}
			}
		}
		// With no matching entry, the popup stays hidden.
		if(game == null)
			yield break;
		this.transform.parent.animation.Play();
		this.renderer.enabled = true;
	}

	public virtual void HidePopup()
	{
		this.renderer.enabled = false;
		// Scaling the parent to zero collapses the whole popup group, its buttons included.
		this.transform.parent.localScale = new Vector3(0, 0);
	}

	public virtual Game GetGame()
	{
		return this.game;
	}

	public virtual void Main()
	{
	}
}
[Serializable]
public class Url
{
	public string ios;
	public string googleplay;
	public string microsoftstore;
	public string amazon;
	public Url()
	{
	}
}
