/*
 * Checks that ModuleCatalog.All has unique Ids and Keys. It also checks that each Id equals the
 * DemoIds constant named MODULE_ plus its Key, and that only non-internal modules name a Key.bas
 * snippet.
 */
using System.Linq;
using LiteGridTurbo.DemoShell;
using Xunit;

namespace LiteGridTurbo.DemoShell.Tests
{
    public class ModuleCatalogTests
    {
        [Fact]
        public void EachModuleHasItsOwnIdKeyAndSnippet_AndItsIdIsTheDemoIdsContract()
        {
            var all = ModuleCatalog.All;

            // GridHost loads a module by Id and --openmodule picks the first Key that matches.
            Assert.Equal(all.Count, all.Select(m => m.Id).Distinct().Count());
            Assert.Equal(all.Count, all.Select(m => m.Key).Distinct().Count());
            foreach (var m in all)
            {
                // A Key with no matching MODULE_ field makes GetField return null, so GetValue
                // throws and the test fails here.
                Assert.Equal((int)typeof(DemoIds).GetField("MODULE_" + m.Key).GetValue(null), m.Id);
                Assert.Equal(m.Category == "_internal" ? null : m.Key + ".bas", m.VbaFile);
            }
        }
    }
}
