/*
 * Finds every ITestingDomain component on its GameObject, indexes them by lowercased domain name
 * and initializes each one. Once all initializations resolve, it registers one console command per
 * domain, named "Test" plus the domain name. Every command goes through the static
 * StartAutomationOn, which either stops every domain or forwards the remaining arguments to the
 * named domain. The static Instance lets that handler reach the launcher's domain table.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium.Automation
{
    /// <summary>
    /// Makes Unity keep an AutomatedGuideTestRunner on the same GameObject.
    /// </summary>
    [RequireComponent(typeof(AutomatedGuideTestRunner))]
    public class AutomatedTestLauncher : MonoBehaviour
    {
        private const string STOP_DOMAIN = "StopTest";
        private const string STOP_DOMAIN_INVARIANT = "stoptest";

        public static AutomatedTestLauncher Instance { get; private set; }
        private ITestingDomain[] _automatedTestRunners;

        /// <summary>
        /// Keys are lowercase domain names, so command lookups ignore case; two domains with the
        /// same name make Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<string, ITestingDomain> _testDomainToIndex =
            new Dictionary<string, ITestingDomain>();

        private void Awake()
        {
            FindAllTestingDomains();
            Instance = this;
            var domainInitializationPromises = new List<IPromise>();

            for (var i = 0; i < _automatedTestRunners.Length; i++)
            {
                var automatedTestRunner = _automatedTestRunners[i];
                domainInitializationPromises.Add(automatedTestRunner.Initialize());
            }

            // A rejected initialization is logged, and no commands get registered.
            Promise.All(domainInitializationPromises).Then(RegisterCheatCommand, (ex) => { Debug.LogException(ex); });
        }

        private void FindAllTestingDomains()
        {
            // Only components on this GameObject are collected.
            _automatedTestRunners = GetComponents<ITestingDomain>();
            for (var i = 0; i < _automatedTestRunners.Length; i++)
            {
                var automatedTestRunner = _automatedTestRunners[i];
                var testDomainName = automatedTestRunner.GetDomainName().ToLowerInvariant();
                _testDomainToIndex.Add(testDomainName, automatedTestRunner);
            }
        }

        private void RegisterCheatCommand()
        {
            for (var i = 0; i < _automatedTestRunners.Length; i++)
            {
                var automatedTestRunner = _automatedTestRunners[i];
                var domainName = automatedTestRunner.GetDomainName();
                var domainParameters = automatedTestRunner.GetDomainParameters();
                // Slot 0 holds the domain-or-stop parameter and the domain's own parameters
                // follow, so the Quest domain's two parameters give three slots. A domain with no
                // parameters still gets two slots, with slot 1 left null.
                var parameterInfoArray = new ParamInfo[Mathf.Max(1, domainParameters.Length) + 1];
                AddDomainParameter(parameterInfoArray, domainName);
                AddRemainingParameters(parameterInfoArray, domainParameters);
                // The Quest domain is registered as TestQuest; each command's first argument picks
                // either that domain or StopTest.
                CommandHandlers.RegisterCommandHandler<string[]>(StartAutomationOn, "Test" + domainName,
                    "Runs a set of predefined tests on the device, please do not use while tests are running",
                    parameterInfoArray);
            }
        }

        private void AddRemainingParameters(IList<ParamInfo> parameterInfoArray, ParamInfo[] domainParameters)
        {
            if ((domainParameters.Length > 0))
            {
                for (var i = 0; i < domainParameters.Length; i++)
                {
                    parameterInfoArray[i + 1] = domainParameters[i];
                }
            }
        }

        private static void AddDomainParameter(IList<ParamInfo> parameterInfoArray, string domainName)
        {
            parameterInfoArray[0] = new ParamInfo
            {
                Type = typeof(string),
                IsOptional = false,
                Name = "domain or stop",
                DefaultValue = STOP_DOMAIN,
                AutoCompleteOptions = new[] {STOP_DOMAIN, domainName}
            };
        }

        public static void StartAutomationOn(params object[] args)
        {
            // Also returns when Instance is missing or destroyed, which Unity's object boolean
            // check covers.
            if ((args.Length < 1) || !Instance)
            {
                return;
            }

            var testDomain = args[0].ToString().ToLowerInvariant();
            // Any casing of StopTest stops every domain, whichever command it was typed into.
            if (STOP_DOMAIN_INVARIANT.Equals(testDomain, StringComparison.Ordinal))
            {
                foreach (var automatedTestRunner in Instance._automatedTestRunners)
                {
                    automatedTestRunner.StopRunningTest();
                }

                return;
            }

            ITestingDomain testingDomain;
            // An unknown domain name is ignored.
            if (Instance._testDomainToIndex.TryGetValue(testDomain, out testingDomain))
            {
                if (args.Length > 1)
                {
                    // The domain name is dropped and the rest shift down one: the arguments quest,
                    // 3, StepByStep pass 3 and StepByStep to the Quest domain.
                    var parameters = new object[args.Length - 1];
                    for (var i = 1; i < args.Length; i++)
                    {
                        var param = args[i];
                        parameters[i - 1] = param;
                    }

                    testingDomain.RunWithParameters(parameters);
                }
                else
                {
                    // With no extra arguments the domain gets an empty array and falls back to its
                    // defaults.
                    testingDomain.RunWithParameters(new object[0]);
                }
            }
        }
    }
}
