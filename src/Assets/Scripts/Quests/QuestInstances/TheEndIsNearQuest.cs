/*
 * Builds a two-choice quest in which both children of FirstStep are leaves that carry all the
 * rewards. Choosing one makes QuestManager.TakeDecision enter it and run its backwashes. The
 * following call then finds IsLast and closes the quest.
 */
namespace Assets.Scripts.Quests.QuestInstances
{
    /// <summary>
    /// Конец близок.
    /// </summary>
    public class TheEndIsNearQuest : Quest
    {
        public TheEndIsNearQuest()
        {
            Header = "Конец близок";

            Description = "К вам приходит посыльный от церкви Единого Божества с жалобой на прорицателя конца света, постоянно ошивающегося у главного храма и поносящего церковь, что приводит простых людей к грехопадению, выражающемуся через отсутствие пожертвований храму. Церковник просит решить проблему, по-возможности мирно.";

            FirstStep.Decision = "Конец близок";
            FirstStep.Description =
                "Действительно, на площади перед храмом сидит грязный оборванец с луженной глоткой, грозящий окружающим карой небесной и обличающий церковь во лжи. Занятно, несмотря на его речи пожертвования он все-таки принимает.";
            // Index 0. Against the other choice it trades gold (5 against 15) for more fame (2
            // against 1) and more XP (12 against 8), and it is the only choice with a reputation
            // gain.
            QuestStep qSHonestWords = FirstStep.AddQuestStep();
            qSHonestWords.Decision = "Вступить в теологический диспут";
            qSHonestWords.Description =
                "Спустя несколько часов жарких споров, прорицатель соглашается с тем, что при столь близком конце света пожертвования еще более необходимо нести в храмы, чтобы успеть очистить бессмертную душу. Теперь он будет проповедовать эти догмы, а церковь обеспечит ему кров, пропитание и небольшую долю от прибыли. Удостоившись похвалы от духовенства, герои получают заслуженную награду.";
            qSHonestWords.DestroyAdventureBW();
            qSHonestWords.GoldBW(5);
            qSHonestWords.FameBW(2);
            qSHonestWords.ReputationBW(1);
            qSHonestWords.XpBW(12);

            // Index 1. It has no ReputationBW call, so reputation does not change on this path.
            QuestStep qSLies = FirstStep.AddQuestStep();
            qSLies.Decision = "Решить проблему раз и навсегда";
            qSLies.Description =
                "Дождавшись темноты, герои подкарауливают прорицателя на пути в ночлежку и как следует убеждают в его неправоте. Прихватив собранные за день пожертвования и сбросив убежденного в канализацию, группа отправляется докладывать о том, что прорицатель покинул этот город и более сюда не вернется.";
            qSLies.DestroyAdventureBW();
            qSLies.GoldBW(15);
            qSLies.FameBW(1);
            qSLies.XpBW(8);
        }
    }
}
