/*
 * Action kinds SEND, ASKFOR and TURN, numbered zero to two by default.
 */
namespace Facebook.Unity
{
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}
