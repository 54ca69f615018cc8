using System;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>Created late-bound from this test assembly, as the marshallers are from theirs.</summary>
    public class LateBoundTarget
    {
    }

    /// <summary>
    /// Only the creation is tested: CallMethod, Get and Set report errors through a WPF message box and do not load
    /// under Mono.
    /// </summary>
    public class LooselyCoupledCallerTests
    {
        private static object CreatedInstance(string assemblyBaseName, string typeName)
        {
            return new LooselyCoupledCaller(assemblyBaseName, typeName).GetInstanceCreated();
        }

        [Fact]
        public void ATypeIsCreatedFromTheAssemblyOfThatNameBesideTheLibrary()
        {
            Assert.IsType<LateBoundTarget>(CreatedInstance("Tests", "Tests.BelteTix.LateBoundTarget"));
        }

        [Fact]
        public void AMissingAssemblyGivesNoInstance()
        {
            Assert.Null(CreatedInstance("NoSuchAssembly", "Tests.BelteTix.LateBoundTarget"));
        }
    }
}
