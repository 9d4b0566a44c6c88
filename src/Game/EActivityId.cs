namespace Zenlavio.Game
{
    // Ids of the server activities that the client looks up by id.
    public enum EActivityId
    {
        EAI_FIRST_PAY = 1,
    }
}
