/*
 * Checks the static Supports methods of the management level against the table of major levels at
 * which each feature turns on. Each check is called by reflection from its name, for every major
 * level from 1 to 18. The test also requires every public Supports check to appear in the table,
 * apart from the protection checks and SupportsAlwaysMultiFbConversion. A second test covers the
 * NotDefined and FromTheFuture edge levels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using Xunit;
using Level = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class ManagementLevelTests
    {
        /// <summary>
        /// The major level at which each check turns on.
        /// </summary>
        private static readonly Dictionary<int, string> _thresholds = new Dictionary<int, string>
        {
            { 2, "Pto FirstCommFb" },
            { 3, "Modem CommunicationFB PartiallySync DisplayStep1" },
            { 4, "FastLower5Milli UnconditionalStartRun" },
            { 5, "DisplayStep2 DontResetMemOnDownld EthIpModbusMapping SmsFB HscNewThresholdDefault" },
            { 6, "HscModes ZPhase BacklashCompensation PtoMultiAllocation MotionTaskTable" },
            { 7, "DisplayStep3 GrafcetPous TimerRetentive EnableDirPosNegPto FrequencyGenerator MemoryManagement" },
            { 8, "ModemOnSL2 OptimizedCompilation ModifConfigFbOnline AddDeleteRungOnline DownloadMetadata ConstantInPid Prenaming" },
            { 9, "MastOneMilli FastLower2Milli RtcFB Tm3FwVersion SerialIoScanner MultiOpOper WriteVarSingle FallbackOnMaintain SendMetadataOnly" },
            { 10, "CyberSecurityModif" },
            { 11, "NegTempNtc MultiOpComp TcpIoScanner UdfPous UdfbPous RisingFalling MultiFbInSerial Strings RuntimeSchedule OperEverywhere LoopsConditions DataloggingFb" },
            { 12, "SmsFieldsValidation" },
            { 13, "SaltedPassword" },
            { 14, "MultiOpRanges MemoryBitIndex MemoryWordUdfParamIndex UdfObjectsRenaming Udfb32bits MoreThan96GrafcetSteps" },
            { 15, "FbInputInParallal MultiFbInParallal DownloadProtection 255RisingFalling ParenthesisOptimization" },
            { 16, "CaliforniaRules StringEndChars MoreObjectsInOperations SwapInstruction" },
            { 17, "DIOBuffer BusCoupler IndexedFunctionBlocks" },
            { 18, "NewPresetTimerMode" },
        };

        private static bool Check(string name, Level level)
        {
            // Finds a public static method by name and invokes it with the level. An unknown name
            // leaves method null, so Invoke fails the test.
            MethodInfo method = typeof(Supports).GetMethod(name);
            return (bool)method.Invoke(null, new object[] { level });
        }

        [Fact]
        public void EachCheckTurnsOnAtItsLevelAndStaysOnAbove()
        {
            var checkedNames = new List<string>();
            foreach (var threshold in _thresholds)
            {
                foreach (string feature in threshold.Value.Split(' '))
                {
                    string name = "Supports" + feature;
                    for (int major = 1; major <= 18; major++)
                    {
                        // The cast takes the level for major m to be 9 + m, so major 1 is 10 and
                        // major 18 is 27. Each check must be false below its threshold and true
                        // from it upward. For example, SupportsModem is false at majors 1 and 2
                        // and true from 3 to 18.
                        Assert.True(Check(name, (Level)(9 + major)) == (major >= threshold.Key), name + " at " + major);
                    }
                    checkedNames.Add(name);
                }
            }
            // This check turns on at major 16 and is off at 15.
            Assert.True(Check("FixesMemoryAllocationForcedBug", Level.FunctLevelMan16_0));
            Assert.False(Check("FixesMemoryAllocationForcedBug", Level.FunctLevelMan15_0));

            // Any public static Supports check missing from the table makes the Except below
            // non-empty, so a new check fails this test until it is listed.
            var allChecks = typeof(Supports).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Select(m => m.Name).Where(n => n.StartsWith("Supports") && !n.Contains("Protection") && n != "SupportsAlwaysMultiFbConversion");
            Assert.Empty(allChecks.Except(checkedNames));
        }

        [Fact]
        public void UndefinedAndFutureLevelsAreNotSupportedAndThreeChecksStayOff()
        {
            // Both edge levels count as unsupported, while the first real level does not.
            Assert.False(Level.NotDefined.IsSupported());
            Assert.False(Level.FromTheFuture.IsSupported());
            Assert.True(Level.FunctLevelMan1_0.IsSupported());
            Assert.True(Level.NotDefined.IsNotDefined());
            Assert.True(Level.FromTheFuture.IsFromTheFuture());
            // These three checks stay off even at FromTheFuture.
            Assert.False(Level.FromTheFuture.SupportsUdfProtection());
            Assert.False(Level.FromTheFuture.SupportsUdfbProtection());
            Assert.False(Level.FromTheFuture.SupportsAlwaysMultiFbConversion());
        }
    }
}
