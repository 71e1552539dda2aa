using UnityEngine;

/// <summary>
/// Swaps a texture for its version in the current language.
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

	public static Texture GetLocalizedTexture( Texture inTexture)
	{
		throw new System.NotImplementedException();
	}
}
