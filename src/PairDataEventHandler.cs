/// <summary>
/// Gets the pairs PairData.Load read, plus the caller's user data, a frame later.
/// </summary>
public delegate void PairDataEventHandler(PairData inData, object inUserData);
