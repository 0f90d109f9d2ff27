/*
 * Checks PfmRecordTool's trial rules on trials built by Trial. These cover choosing and ranking
 * the best trial, grading FEV1 and FVC quality from the gap between the two best trials, empty
 * advice when predicted values are missing, and the fallback to the default FVC columns when no
 * test-item setting is stored.
 */
using System.Collections.Generic;
using BasicModule.Investigation.Model;
using Xunit;

namespace DetectionSystem.Tests
{
    public class PfmRecordRulesTests
    {
        /// <summary>
        /// FEV1/FVC is stored in thousandths: 300 and 400 give 300*1000/400 = 750. Every trial is
        /// marked accepted.
        /// </summary>
        private static FvcPfmRecordAPIModel Trial(int fev1, int fvc, int pef)
        {
            return new FvcPfmRecordAPIModel { Fev1 = fev1.ToString(), Fvc = fvc.ToString(), Pef = pef.ToString(), Fev1per = (fev1 * 1000 / fvc).ToString(), IsAccept = 1 };
        }

        [Fact]
        public void BestTrialHasTheLargestFev1PlusFvcThenPefAndReportsTheLargestValues()
        {
            // FEV1 plus FVC comes to 700 for first, 700 for tied and 695 for third. The tie
            // between first and tied is broken by PEF, where 900 beats 800.
            var first = Trial(300, 400, 800);
            var tied = Trial(310, 390, 900);
            var third = Trial(290, 405, 950);
            var trials = new List<FvcPfmRecordAPIModel> { first, tied, third };

            // The result takes the largest value of each measure across the trials: PEF from
            // third, FEV1 from tied and FVC from third. It does not copy a single trial.
            var best = PfmRecordTool.GetFvcOptimunPfm(trials);
            Assert.Equal("900", best.Pef);
            Assert.Equal("310", best.Fev1);
            Assert.Equal("405", best.Fvc);
            Assert.Equal("390", tied.Fvc); // the trials themselves are left as they were

            // Ranks follow the same order: tied is 1, first is 2, third is 3. A trial that is no
            // longer accepted ranks 0.
            Assert.Equal(1, PfmRecordTool.VerificationTopThreeFvcBest(tied, trials));
            Assert.Equal(2, PfmRecordTool.VerificationTopThreeFvcBest(first, trials));
            Assert.Equal(3, PfmRecordTool.VerificationTopThreeFvcBest(third, trials));
            third.IsAccept = 0;
            Assert.Equal(0, PfmRecordTool.VerificationTopThreeFvcBest(third, trials));
        }

        [Fact]
        public void BestTrialWithoutFev1perIsStillPicked()
        {
            var trial = Trial(300, 400, 800);
            // A trial with no FEV1/FVC value must still be chosen by both PfmRecordTool and
            // InvestigationRecordBLL.
            trial.Fev1per = null;
            var trials = new List<FvcPfmRecordAPIModel> { trial };

            Assert.Equal("800", PfmRecordTool.GetFvcOptimunPfm(trials).Pef);
            Assert.Equal("800", BasicModule.Investigation.InvestigationRecordBLL.GetFvcOptimunPfm(trials).Pef);
        }

        [Fact]
        public void AdviceForASheetWithoutPredictedValuesIsEmpty()
        {
            var sheet = new InspectionSheetAPIModel { InspectionItemList = new List<InspectionSheetAPIModel.InspectionItemAPIModel> { new InspectionSheetAPIModel.InspectionItemAPIModel { Type = 1 } } };
            // Passing null for the predicted values gives an empty advice string, not an error.
            Assert.Equal("", PfmRecordTool.GetReferenceAdvice(Trial(300, 400, 800), null, sheet));
        }

        /// <summary>
        /// The best FEV1 is 300 in each row with at least two trials; the grade follows the gap to
        /// the second best. A gap of 10 over three trials gives A, 15 gives B, 18 gives C, 23 gives
        /// D and 30 gives E. One trial gives E and none gives F.
        /// </summary>
        [Theory]
        [InlineData(40, new[] { 300, 290, 280 }, "A")]
        [InlineData(40, new[] { 300, 285 }, "B")]
        [InlineData(40, new[] { 300, 282 }, "C")]
        [InlineData(40, new[] { 300, 277 }, "D")]
        [InlineData(40, new[] { 300, 270 }, "E")]
        [InlineData(40, new[] { 300 }, "E")]
        [InlineData(40, new int[0], "F")]
        [InlineData(5, new[] { 200, 182 }, "B")] // 6 years and under: within 10 % of the best also passes
        [InlineData(5, new[] { 100, 86 }, "C")]
        public void Fev1QualityGradeFollowsTheGapBetweenTheTwoBestTrials(int age, int[] fev1s, string grade)
        {
            var trials = new List<FvcPfmRecordAPIModel>();
            foreach (var fev1 in fev1s)
            {
                trials.Add(Trial(fev1, 400, 800));
            }
            Assert.Equal(grade, PfmRecordTool.GetFev1QualityLevel(trials, age));
        }

        [Fact]
        public void RepeatabilityTakesTheWorseOfFev1AndFvc()
        {
            // FEV1 differs by 10 and FVC by 22. The repeatability rating C follows the larger FVC
            // gap, and the FVC quality grade for these two trials at age 40 is D.
            var trials = new List<FvcPfmRecordAPIModel> { Trial(300, 422, 800), Trial(290, 400, 800) };
            Assert.Equal("C", PfmRecordTool.GetRepetitiveRating(trials));
            Assert.Equal("D", PfmRecordTool.GetFvcQualityLevel(trials, 40));
        }

        /// <summary>
        /// A server account without a test-item setting stores it empty; reading it back gives no
        /// setting, and the FVC grid falls back to its default columns.
        /// </summary>
        [Fact]
        public void AnEmptyTestItemSettingGivesTheDefaultFvcColumns()
        {
            // Writing null stores an empty setting, and reading it back gives null.
            LocalFileManagerTool.WriteTestItemSetting(null);
            Assert.Null(LocalFileManagerTool.ReadTestItemSetting());
            Assert.Equal(PfmRecordTool.GetFvcDefultColumns101().Length, PfmRecordTool.GetFvcColumns().Length);
        }
    }
}
