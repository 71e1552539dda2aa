/// <summary>
/// The result key of one question, shared by its answers: handed back to the content manager to
/// report it right or wrong.
/// </summary>
public class CmRK
{
}
