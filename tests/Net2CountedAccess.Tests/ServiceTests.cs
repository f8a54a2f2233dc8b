using System;
using System.Collections.Generic;
using Xunit;
using static Net2CountedAccess.Tests.CountedAccessRig;

namespace Net2CountedAccess.Tests
{
    // The service counting accesses at the Front door controller (exits too), fallback level "Working hours", counter in Field12_50
    public sealed class CountingRun : IDisposable
    {
        public readonly CountedAccessRig Rig = new CountedAccessRig();
        private readonly CountedAccessRun m_run;

        public CountingRun()
        {
            Rig.Configure(true, WorkingHours, "Field12_50", FrontDoor);
            Rig.SetField(Alice, "Field12_50", "2");
            Rig.SetField(Bob, "Field12_50", "3");
            Rig.SetField(Engineer, "Field12_50", "5");
            m_run = new CountedAccessRun();
            Rig.Access(Engineer, Warehouse, 1);
            Rig.Access(Bob, FrontDoor, 2);
            Rig.Access(Alice, FrontDoor, 1);
            Rig.Access(Alice, FrontDoor, 1);
            WaitFor(() => Rig.Level(Alice) == WorkingHours && Rig.Field(Bob, "Field12_50") == "2");
        }

        public void Dispose()
        {
            m_run.Dispose();
            Rig.Dispose();
        }
    }

    public class CountingTests : IClassFixture<CountingRun>
    {
        private readonly CountedAccessRig m_rig;

        public CountingTests(CountingRun run)
        {
            m_rig = run.Rig;
        }

        [Fact]
        public void EntriesAtCountedReaderCountDown_AtZeroTheUserGetsTheFallbackLevel()
        {
            Assert.Equal("0", m_rig.Field(Alice, "Field12_50"));
            Assert.Equal(WorkingHours, m_rig.Level(Alice));
        }

        [Fact]
        public void ExitCountsWhenSet_AboveZeroTheLevelStays()
        {
            Assert.Equal("2", m_rig.Field(Bob, "Field12_50"));
            Assert.Equal(WorkingHours, m_rig.Level(Bob));
            Assert.Equal(AllHours, m_rig.Level(Engineer));
        }

        [Fact]
        public void AccessAtAnotherControllerChangesNothing()
        {
            Assert.Equal("5", m_rig.Field(Engineer, "Field12_50"));
            Assert.Equal(AllHours, m_rig.Level(Engineer));
        }
    }

    public class CountingRuleTests
    {
        [Fact]
        public void ExitIsNotCountedUnlessSet()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                rig.Configure(false, WorkingHours, "Field12_50", FrontDoor);
                rig.SetField(Alice, "Field12_50", "3");
                using (new CountedAccessRun())
                {
                    rig.Access(Alice, FrontDoor, 2);
                    rig.Access(Alice, FrontDoor, 1);
                    Assert.True(WaitFor(() => rig.Field(Alice, "Field12_50") != "3"));
                    Assert.Equal("2", rig.Field(Alice, "Field12_50"));
                    Assert.True(Logged("Not counted: reader 2, user 2, count on exit False"));
                }
            }
        }

        [Fact]
        public void UserWithoutANumberInTheFieldIsLeftAlone()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                // the default counter field, Field14_50, holds Alice's personnel number
                rig.Configure(false, WorkingHours, "Field14_50", FrontDoor);
                using (new CountedAccessRun())
                {
                    rig.Access(Alice, FrontDoor, 1);
                    Assert.True(WaitFor(() => Logged("Alice Archer has no counter: not counted")));
                    Assert.Equal("P0002", rig.Field(Alice, "Field14_50"));
                    Assert.Equal(AllHours, rig.Level(Alice));
                }
            }
        }

        [Fact]
        public void UserWithoutActivationDateIsCounted()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                rig.Configure(false, WorkingHours, "Field12_50", FrontDoor);
                rig.SetField(Alice, "Field12_50", "2");
                rig.Net2.QueryDb<Dictionary<string, string>>("UPDATE Users SET ActivateDate = NULL WHERE UserID = " + Alice);
                using (new CountedAccessRun())
                {
                    rig.Access(Alice, FrontDoor, 1);
                    Assert.True(WaitFor(() => rig.Field(Alice, "Field12_50") == "1"));
                }
            }
        }

        [Fact]
        public void UserStoreUnavailable_WorkerGivesUpAfterFourFailuresInARow()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                rig.Configure(false, WorkingHours, "Field12_50", FrontDoor);
                rig.SetField(Alice, "Field12_50", "9");
                using (new CountedAccessRun())
                {
                    rig.Net2.QueryDb<Dictionary<string, string>>("DROP VIEW UsersEx");
                    for (int i = 0; i < 4; i++)
                    {
                        rig.Access(Alice, FrontDoor, 1);
                    }
                    Assert.True(WaitFor(() => Logged("Worker aborted: Could not read the user from Net2")));
                }
            }
        }

        [Fact]
        public void NotConfiguredByTheManager_ServiceRefusesToStart()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                Exception ex = Assert.Throws<Exception>(() => new CountedAccessRun());
                Assert.Equal("Application is not yet configured!", ex.Message);
            }
        }

        [Fact]
        public void FallbackLevelUnknownToNet2_ServiceRefusesToStart()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                rig.Configure(true, 99, "Field12_50", FrontDoor);
                Exception ex = Assert.Throws<Exception>(() => new CountedAccessRun());
                Assert.Equal("The zero access level does not exist in Net2", ex.Message);
            }
        }
    }
}
