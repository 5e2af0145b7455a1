/*
 * Shows a numbered series of images one at a time and loads each sprite only when it is needed. At
 * startup Initialize loads the first image. OnRightClick and OnLeftClick move the index, load the
 * neighbouring image, cross-fade to it, and destroy the faded-out sprite after a timer. File names
 * are the prefix plus a 1-based number.
 */
using UnityEngine;
using System.DoubletonBase;

public class ImageViewer : MonoBehaviourEx
{
	/// <summary>
	/// Must be at least 1, because Initialize writes slot 0.
	/// </summary>
	[SerializeField] private int m_imageCount = 0;

    [SerializeField] private string m_resourcesPath = string.Empty;
    [SerializeField] private Vector2 m_imageSize = Vector2.zero;
    [SerializeField] private Vector3 m_imagePos = Vector3.zero;

    [SerializeField] private string m_texturesNamePrefix = string.Empty;

    private bool m_resourcesInitialized = false;
    private Sprite[] m_images = null;

    private int m_index = 0;

	public Sprite CurrentImage
	{
		get
		{
			// Returns null if the slot was never loaded or has already been destroyed.
			return m_images != null && m_index < m_images.Length ? m_images[m_index] : null;
		}
	}

	public int imageIndex
	{
		get
		{
			return m_index;
		}
	}

	public int imagesLength
	{
		get
		{
			return m_imageCount;
		}
	}

	protected virtual void Start()
	{
		Initialize();
	}
	
    private Sprite LoadSprite (string spritePath)
	{
		var texture = WebPTexturesCache.GetTextureEx(spritePath);
		return CreateImage(texture);
    }

    /// <summary>
    /// Clears the slot only if it still holds this sprite. After a right click from 0 to 1 and a
    /// left click within 0.26 s, slot 0 already holds a newly loaded sprite when the timer fires.
    /// </summary>
    private void DestroySprite(Sprite sp, int index)
    {
	    if (sp != null && sp.gameObject != null)
	    {
		    Destroy(sp.gameObject);
		    if (m_images[index] == sp) m_images[index] = null;
	    }
    }

	protected virtual void SwitchSprites (Sprite forShow, Sprite forHide)
	{
		forShow.FadeIn();
		forHide.FadeOut();
	}

	protected virtual void ActivateImage (Sprite image)
	{
		image.opacity = 1f;
	}

	protected virtual void DeactivateImage (Sprite image)
	{
		image.opacity = 0f;
	}

    private void Initialize ()
    {
	    if (!m_resourcesInitialized)
	    {
		    m_images = new Sprite[m_imageCount];
		    m_images[0] = LoadSprite (m_resourcesPath + "/" + m_texturesNamePrefix + '1');
            
            m_resourcesInitialized = true;
	    }
    }

    private Sprite CreateImage (Texture texture)
    {
	    if (texture == null) return null;

	    var sprite = Sprite.Create (texture.name, Shader.Find("evnodor/Sprites/Normal"), texture, m_imageSize);
	    sprite.transform.parent = transform;
	    sprite.transform.localScale = Vector3.one;
 		sprite.HotSpotToCenter();
	    sprite.transform.localPosition = m_imagePos;
	    sprite.Resize();

	    return sprite;
    }

	/// <summary>
	/// Callers must keep the index below imagesLength - 1. Moving to index 2 loads prefix3.
	/// </summary>
	public void OnRightClick ()
	{
		m_index++;
		var imagePath = m_resourcesPath + "/" + m_texturesNamePrefix + (m_index + 1);
		m_images[m_index] = LoadSprite (imagePath);
		SwitchSprites (m_images[m_index], m_images[m_index - 1]);

		// 0.26 s lets the fade finish before the sprite this click faded out is destroyed.
		var hidden = m_images[m_index - 1];
		var hiddenIndex = m_index - 1;
		AddTimer (0.26f, t => { DestroySprite(hidden, hiddenIndex); });

	}

	public void OnLeftClick ()
	{
		m_index--;
		var imagePath = m_resourcesPath + "/" + m_texturesNamePrefix + (m_index + 1);
		m_images[m_index] = LoadSprite (imagePath);
		SwitchSprites (m_images[m_index], m_images[m_index + 1]);

		var hidden = m_images[m_index + 1];
		var hiddenIndex = m_index + 1;
		AddTimer (0.26f, t => { DestroySprite(hidden, hiddenIndex); });

	}
}
