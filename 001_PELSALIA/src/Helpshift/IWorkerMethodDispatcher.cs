/*
 * Takes a method identifier, an API name and an object array of arguments.
 */
namespace Helpshift
{
    public interface IWorkerMethodDispatcher
    {
        void resolveAndCallApi(string methodIdentifier, string api, object[] args);
    }
}
