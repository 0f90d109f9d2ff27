/*
 * One answered question of a questionnaire: the question id, the answer given and its score, all
 * kept as strings.
 */
namespace BasicModule.Questionnaire.Model
{
    /// <summary>
    /// 问卷明细Model
    /// </summary>
    public class QuestionnaireContentAPIModel
    {
        /// <summary>
        /// 问题ID
        /// </summary>
        public string questionId
        {
            get;
            set;
        }

        /// <summary>
        /// 回答
        /// </summary>
        public string answer
        {
            get;
            set;
        }

        public string score
        {
            get;
            set;
        }

    }
}
