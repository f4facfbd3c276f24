namespace ActMailmerge.Core.Configuration
{
    /// <summary>A setting of one of the predefined forms (letter, memo, fax cover page); the callers pass none.</summary>
    public class PredefinedFormSetting
    {
    }
}
