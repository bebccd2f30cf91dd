/*
 * Callback type that receives a result of any IResult type.
 */
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result)
            where T : IResult;
}
