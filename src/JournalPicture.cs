/*
 * A sprite whose texture can be swapped at runtime: setting Texture stores it and re-initializes
 * the sprite. Awake also loads a WebP texture and resizes when a path is set. resetPageTexture
 * clears the stored texture before calling resetTexture.
 */
using UnityEngine;

public class JournalPicture : Sprite
{
    [HideInInspector]
    public Texture m_Texture;

    public override void Awake()
    {
        base.Awake();
        Init(null, Texture);

        if (webpTexturePath != string.Empty)
        {
            loadWebPTexture();
            Resize();
        }
    }

    public Texture Texture
    {
        get { return m_Texture; }
        set {
            m_Texture = value;
            Init(null, m_Texture);
        }
    }

    public void changePageTexture(Texture texture)
    {
        Texture = texture;
    }

    public void resetPageTexture()
    {
        m_Texture = null;
        resetTexture();
    }
}
