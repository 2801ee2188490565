// Stand-in for Unity Test Tools' TestResult (UnityTest.TestResult): the result handed to the
// integration-test hooks of Core.Tests.Integration.ITestSetup.
namespace UnityTest
{
	public class TestResult
	{
	}
}
