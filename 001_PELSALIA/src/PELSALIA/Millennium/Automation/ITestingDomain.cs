/*
 * Contract for an automation test domain that names itself, describes its parameters, initializes
 * through a promise, runs and stops.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Automation
{
    public interface ITestingDomain
    {
        string GetDomainName();
        global::Opencoding.CommandHandlerSystem.ParamInfo[] GetDomainParameters();
        void RunWithParameters(object[] parameters);
        void StopRunningTest();
        IPromise Initialize();
    }
}
