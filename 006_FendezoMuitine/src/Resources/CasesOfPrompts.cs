namespace Fendezo.Muitine.Resources
{
    /// <summary>
    /// Puts a prompt (a title in the nominative) into a grammatical case.
    /// </summary>
    public static class CasesOfPrompts
    {
        /// <summary>
        /// The repository holds no case forms of the titles, so the prompt is given as it is.
        /// </summary>
        public static string ConvertPromptByCase(Cases grammaticalCase, string prompt)
        {
            return prompt;
        }
    }
}
