/*
 * Maps a controller's ManagementLevel to the features it can use. Each Supports method is a
 * threshold test that returns true when the level compares at or above the functional level named
 * in it. Enum comparison uses the underlying values, so these results depend on the
 * ManagementLevel members being declared in ascending order. NotDefined and FromTheFuture pass or
 * fail each threshold only by their numeric position; only IsNotDefined, IsSupported and
 * IsFromTheFuture test them by name. Three methods near the end ignore the level and always return
 * false.
 */
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel {
    public static class Supports {
        /// <summary>
        /// True only for the NotDefined member itself. It uses equality, not an ordering
        /// comparison.
        /// </summary>
        public static bool IsNotDefined(this ManagementLevel level)
        {
            return level == ManagementLevel.NotDefined;
        }
        /// <summary>
        /// Excludes exactly the two special members by equality, so every other member counts as
        /// supported, whatever its numeric value.
        /// </summary>
        public static bool IsSupported(this ManagementLevel level) {
            return level != ManagementLevel.FromTheFuture && level != ManagementLevel.NotDefined;
        }
        /// <summary>
        /// Equality test against FromTheFuture, the counterpart of IsNotDefined.
        /// </summary>
        public static bool IsFromTheFuture(this ManagementLevel level) {
            return level == ManagementLevel.FromTheFuture;
        }
        //
        // methods to check what Level supports
        //
        /// <summary>
        /// Checks if Level supports PTO function.
        /// </summary>
        /// <param name="level">Controller level</param>
        public static bool SupportsPto(this ManagementLevel level) {
            // Lowest threshold in this class: true from FunctLevelMan2_0 upward. Any member
            // declared with a smaller underlying value returns false here and in every other
            // threshold check.
            return level >= ManagementLevel.FunctLevelMan2_0;
        }

        /// <summary>
        /// Uses the same threshold as SupportsPto, so for any level the two always return the same
        /// result.
        /// </summary>
        public static bool SupportsFirstCommFb(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan2_0;
        }
        /// <summary>
        /// Start of the FunctLevelMan3_0 group. This check and the next three share one threshold,
        /// so a level that passes one of them passes all four.
        /// </summary>
        public static bool SupportsModem(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan3_0;
        }

        public static bool SupportsCommunicationFB(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan3_0;
        }
        public static bool SupportsPartiallySync(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan3_0;
        }
        public static bool SupportsDisplayStep1(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan3_0;
        }

        
        /// <summary>
        /// Both FunctLevelMan4_0 checks share one threshold. For example, with ascending values
        /// FunctLevelMan3_0 passes SupportsModem but fails here.
        /// </summary>
        public static bool SupportsFastLower5Milli(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan4_0;
        }
        public static bool SupportsUnconditionalStartRun(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan4_0;
        }

        /// <summary>
        /// FunctLevelMan5_0 group of five checks. A level of FunctLevelMan5_0 passes these and
        /// every lower threshold, such as SupportsPto and SupportsFastLower5Milli, but fails
        /// SupportsHscModes.
        /// </summary>
        public static bool SupportsDisplayStep2(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan5_0;
        }
        public static bool SupportsDontResetMemOnDownld(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan5_0;
        }
        public static bool SupportsEthIpModbusMapping(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan5_0;
        }
        public static bool SupportsSmsFB(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan5_0;
        }
        public static bool SupportsHscNewThresholdDefault(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan5_0;
        }

        /// <summary>
        /// FunctLevelMan6_0 group of five checks sharing one threshold. All five switch on
        /// together.
        /// </summary>
        public static bool SupportsHscModes(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan6_0;
        }
        public static bool SupportsZPhase(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan6_0;
        }
        public static bool SupportsBacklashCompensation(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan6_0;
        }
        public static bool SupportsPtoMultiAllocation(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan6_0;
        }
        public static bool SupportsMotionTaskTable(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan6_0;
        }

        /// <summary>
        /// FunctLevelMan7_0 group of six checks sharing one threshold.
        /// </summary>
        public static bool SupportsDisplayStep3(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }
        public static bool SupportsGrafcetPous(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }
        public static bool SupportsTimerRetentive(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }
        public static bool SupportsEnableDirPosNegPto(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }
        public static bool SupportsFrequencyGenerator(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }
        public static bool SupportsMemoryManagement(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan7_0;
        }

        /// <summary>
        /// FunctLevelMan8_0 group of seven checks. Each returns the same result for a given level.
        /// </summary>
        public static bool SupportsModemOnSL2(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsOptimizedCompilation(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsModifConfigFbOnline(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsAddDeleteRungOnline(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsDownloadMetadata(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsConstantInPid(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }
        public static bool SupportsPrenaming(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan8_0;
        }

        /// <summary>
        /// FunctLevelMan9_0 group of nine checks. A level of FunctLevelMan8_0 fails all of them,
        /// while FunctLevelMan9_0 or higher passes all of them.
        /// </summary>
        public static bool SupportsMastOneMilli(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsFastLower2Milli(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsRtcFB(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsTm3FwVersion(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsSerialIoScanner(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsMultiOpOper(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsWriteVarSingle(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsFallbackOnMaintain(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }
        public static bool SupportsSendMetadataOnly(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan9_0;
        }

        /// <summary>
        /// The only check gated on FunctLevelMan10_0.
        /// </summary>
        public static bool SupportsCyberSecurityModif(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan10_0;
        }

        /// <summary>
        /// FunctLevelMan11_0 group, the largest here with twelve checks. SupportsUdfPous and
        /// SupportsUdfbPous share this threshold, so both become true at the same level.
        /// </summary>
        public static bool SupportsNegTempNtc(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsMultiOpComp(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsTcpIoScanner(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsUdfPous(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsUdfbPous(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsRisingFalling(this ManagementLevel level)
        {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsMultiFbInSerial(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsStrings(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsRuntimeSchedule(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsOperEverywhere(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsLoopsConditions(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }
        public static bool SupportsDataloggingFb(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan11_0;
        }

        /// <summary>
        /// The only check gated on FunctLevelMan12_0.
        /// </summary>
        public static bool SupportsSmsFieldsValidation(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan12_0;
        }
        
        /// <summary>
        /// The only check gated on FunctLevelMan13_0.
        /// </summary>
        public static bool SupportsSaltedPassword(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan13_0;
        }
        
        /// <summary>
        /// FunctLevelMan14_0 group of six checks sharing one threshold.
        /// </summary>
        public static bool SupportsMultiOpRanges(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        public static bool SupportsMemoryBitIndex(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        public static bool SupportsMemoryWordUdfParamIndex(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        public static bool SupportsUdfObjectsRenaming(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        public static bool SupportsUdfb32bits(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        public static bool SupportsMoreThan96GrafcetSteps(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan14_0;
        }
        
        /// <summary>
        /// FunctLevelMan15_0 group of five checks sharing one threshold.
        /// </summary>
        public static bool SupportsFbInputInParallal(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan15_0;
        }
        public static bool SupportsMultiFbInParallal(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan15_0;
        }
        public static bool SupportsDownloadProtection(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan15_0;
        }
        public static bool Supports255RisingFalling(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan15_0;
        }
        public static bool SupportsParenthesisOptimization(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan15_0;
        }
        
        /// <summary>
        /// FunctLevelMan16_0 group of five checks, which includes FixesMemoryAllocationForcedBug
        /// below.
        /// </summary>
        public static bool SupportsCaliforniaRules(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan16_0;
        }
        public static bool SupportsStringEndChars(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan16_0;
        }
        public static bool SupportsMoreObjectsInOperations(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan16_0;
        }
        public static bool SupportsSwapInstruction(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan16_0;
        }
        /// <summary>
        /// Despite its different prefix, this is the same kind of threshold test as the Supports
        /// methods: true from FunctLevelMan16_0 upward.
        /// </summary>
        public static bool FixesMemoryAllocationForcedBug(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan16_0;
        }

        
        /// <summary>
        /// FunctLevelMan17_0 group of three checks sharing one threshold.
        /// </summary>
        public static bool SupportsDIOBuffer(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan17_0;
        }
        public static bool SupportsBusCoupler(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan17_0;
        }
        public static bool SupportsIndexedFunctionBlocks(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan17_0;
        }

        
        /// <summary>
        /// Highest threshold used here. Only levels comparing at or above FunctLevelMan18_0 return
        /// true, and with ascending values such a level passes every threshold test in the class.
        /// </summary>
        public static bool SupportsNewPresetTimerMode(this ManagementLevel level) {
            return level >= ManagementLevel.FunctLevelMan18_0;
        }

        /// <summary>
        /// Returns false for every level, including FromTheFuture, so no level enables this
        /// feature. The level parameter is not read.
        /// </summary>
        public static bool SupportsUdfProtection(this ManagementLevel level)
        {
            return false;
        }


        /// <summary>
        /// Like SupportsUdfProtection, this returns a constant false regardless of the level.
        /// </summary>
        public static bool SupportsUdfbProtection(this ManagementLevel level)
        {
            return false;
        }

        /// <summary>
        /// Also a constant false, so any caller that branches on it always takes the false path.
        /// </summary>
        public static bool SupportsAlwaysMultiFbConversion(this ManagementLevel level) {
            return false;
        }

    }
}
