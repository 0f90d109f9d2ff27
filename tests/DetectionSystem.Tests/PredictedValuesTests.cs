using Xunit;
using Race = DetectionSystem.GLI2012PredicatedPfmTool.Race;

namespace DetectionSystem.Tests
{
    // Needs the published spline tables beside the test assembly as Data/XML/<standard>/*.xml
    // (copied by DetectionSystem/Directory.Build.targets from ../shared/data/predicted).
    public class PredictedValuesTests
    {
        [Fact]
        public void PredictedValuesForAPatientComeFromTheEquationTools()
        {
            // Male (0), 40.0 years, 175 cm, Caucasian (1): GLI-2012 FEV1 is 4.0780 L, stored as 408.
            var predicted = PredictedPfmManager.GetInstance().GetPredicatedPfm(0, 400, 175, 70, "1", 1, 1);
            Assert.Equal(408, predicted.Fev1);
            Assert.InRange(predicted.Fev1Lln.Value, 1, predicted.Fev1 - 1);
            Assert.Equal(918, predicted.Pef); // ERS93 for Caucasians: 6.14 H - 0.043 A + 0.15
            Assert.Equal(predicted.Fvc, predicted.VcMax);
            // The LLNs read against a trial keep FEV1/FVC in the same thousandths as the stored LLN.
            Assert.Equal(predicted.Fev1perLln.ToString(), PredictedPfmManager.GetInstance().GetLLNs(0, 400, 175, 70, 1, 1).Fev1per);
            // Without a stored FEV1/FVC LLN the z-score takes it from the equation: a trial at the LLN scores
            // about -1.645 (both are rounded to whole percent first).
            var trialAtLln = new BasicModule.Investigation.Model.FvcPfmRecordAPIModel { Fvc = "400", Fev1per = predicted.Fev1perLln.ToString() };
            predicted.Fev1perLln = null;
            Assert.InRange(double.Parse(PredictedPfmManager.GetInstance().GetZscorePfm(trialAtLln, predicted, 0, 400, 175, 70, 1, 1).Fev1per), -1900, -1400);
        }

        [Fact]
        public void Gli2012MatchesThePublishedValues()
        {
            // PySpiro's test: FEV1 3.0 L is 73.57 % of predicted for this man.
            Assert.Equal(4.0780, GLI2012PredicatedPfmTool.GetFEV1PredicatedValue(0, 400, 175, Race.Caucasian), 4);
            // FEV1/FVC LLN of an African-American woman of 40 y, 160 cm, with the sources' S coefficient (+0.0307).
            Assert.Equal(0.7145, GLI2012PredicatedPfmTool.GetFEV1PERLLN(1, 400, 160, Race.AfrAm), 4);
        }

        [Fact]
        public void Gli2012Fef75AndMmefAboveNinetyUseTheLastTableAge()
        {
            // Their tables end at 90 years: older ages take the age-90 values, not a missing spline.
            Assert.Equal(GLI2012PredicatedPfmTool.GetMMEFPredicatedValue(0, 900, 170, Race.Caucasian),
                GLI2012PredicatedPfmTool.GetMMEFPredicatedValue(0, 930, 170, Race.Caucasian));
            Assert.Equal(GLI2012PredicatedPfmTool.GetFEF75LLN(1, 900, 160, Race.Caucasian),
                GLI2012PredicatedPfmTool.GetFEF75LLN(1, 950, 160, Race.Caucasian));
        }

        [Fact]
        public void JianWH2017AndErs93FollowTheirPublishedEquations()
        {
            // Jian 2017 FVC, men: exp(-11.60152 + 2.48807 ln 170 + 0.08186 ln 40 + Mspline(40) 0.021).
            Assert.Equal(4.4802, JianWH2017PredicatedPfmTool.GetFVCPredicatedValue(0, 400, 170), 4);
            // ERS93 PEF, men: 6.14 * 1.75 - 0.043 * 40 + 0.15.
            Assert.Equal(9.175, ERS93PredicatedPfmTool.GetPEFPredicatedValue(0, 400, 175), 6);
        }
    }
}
