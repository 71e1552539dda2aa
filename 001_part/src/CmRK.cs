/// <summary>
/// The result key of one answer: handed back to the content manager to report it right or wrong.
/// </summary>
public class CmRK
{
}
