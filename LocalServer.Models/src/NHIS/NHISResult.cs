/*
 * NHIS result adding nothing to Result's error fields.
 */
namespace LocalServer.Models.NHIS
{
    public class NHISResult : Result
    {

    }
}
