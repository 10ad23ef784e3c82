namespace BRANELOR.Assessment
{
    /// <summary>
    /// Names must stay lowercase-compatible with the "type" attribute text parsed in
    /// QuestionFactory.
    /// </summary>
    public enum QuestionType
    {
        yesno,
        truefalse,
        shorttext,
        multiradio,
        multicheck
    }

    /// <summary>
    /// no is 0 and yes is 1.
    /// </summary>
    public enum YesNo
    {
        no,
        yes
    }
}
