namespace DataObject
{
    /// <summary>
    /// What every data object offers through a plain reference: the connection header that
    /// AbstractContent keeps and copies between instances.
    /// </summary>
    public interface IContent
    {
        string getPassword();
        System.Guid getUUID();
        long getTopicId();
        long getEventId();
        int getCommandId();
    }
}
