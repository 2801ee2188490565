/*
 * Hooks that run before and after each integration test, receiving its TestResult.
 */
using UnityTest;

namespace Core.Tests.Integration {
    public interface ITestSetup {
        void RunBeforeEachTest(TestResult test);
        void RunAfterEachTest(TestResult test);
    }
}
