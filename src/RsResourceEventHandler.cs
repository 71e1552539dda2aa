/// <summary>
/// Load answer: the URL, then COMPLETE with the text, bundle or asset, or ERROR with null.
/// </summary>
public delegate void RsResourceEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject);
