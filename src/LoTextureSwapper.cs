using UnityEngine;

/// <summary>
/// Swaps a texture for its version in the current language: the resource "<name>_<language>"
/// (such as "Logo_fr-FR"), else the texture itself.
/// </summary>
public class LoTextureSwapper : MonoBehaviour
{
	static LoTextureSwapper	mInstance;

	[System.NonSerialized]
	protected bool			mIsReady		= false;

	public static LoTextureSwapper pInstance
	{
		get { return mInstance; }
	}

	public bool pIsReady
	{
		get { return mIsReady; }
	}

	public void Awake()
	{
		mInstance = this;
	}

	public void Start()
	{
		mIsReady = true;
	}

	public static Texture GetLocalizedTexture( Texture inTexture)
	{
		if ( inTexture == null)	return inTexture;
		Texture t = Resources.Load( inTexture.name + "_" + UtUtilities.GetLocaleLanguageV2()) as Texture;
		return t != null ? t : inTexture;
	}
}
