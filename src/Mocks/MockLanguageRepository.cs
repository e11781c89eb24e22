/*
 * In-memory ILanguageRepository returning the fixed codes ES then EN; the property hands out the
 * same list on every read.
 */
using Model.Abstract;
using Model.Entities;
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockLanguageRepository : ILanguageRepository
    {
        private List<string> languages;

        public MockLanguageRepository()
        {
            languages = new List<string>();

            languages.Add("ES");
            languages.Add("EN");
        }

        public IEnumerable<string> Languages
        {
            get { return languages; }
        }
    }
}
