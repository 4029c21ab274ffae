using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.ExLang.Providers;
using RalleTro.WELTERIX.DocEngine.Transformation;
using Xunit;

namespace WELTERIX.DocEngine.Tests.ExLang
{
    public class ExpressionEvaluatorTests
    {
        private static readonly XmlRepresentation Source = XmlRepresentation.Create("h",
            "<document><group name=\"Док\"><data name=\"Поле\">1</data></group></document>");

        private static TransformationContext NewContext()
        {
            return new TransformationContext(new SingleThreadExpressionFactory());
        }

        [Fact]
        public void EvaluatesArithmeticLiteralsAndVariables()
        {
            var context = NewContext();
            context.Environment.SetValue("@Имя", "Иванов");
            context.Environment.SetValue("I1F_index", "");
            context.ExLangEmptyValuesAsZeros = true;

            Assert.Equal("a3b", context.EvaluateExpressions(Source, "a${{1 + 2}}b"));
            Assert.Equal("6", context.EvaluateExpressions(Source, "${{ (5+1) }}"));
            Assert.Equal("Иванов!", context.EvaluateExpressions(Source, "${{ @Имя + '!' }}"));
            Assert.Equal("0", context.EvaluateExpressions(Source, "${{ I1F_index }}"));
            Assert.Equal("True", context.EvaluateExpressions(Source, "${{ 2.5 > 2 and not false }}"));
            Assert.Equal("it's", context.EvaluateExpressions(Source, "${{ \"it's\" }}"));
        }

        [Fact]
        public void PathExistsIsTakenFromBasePath()
        {
            var context = NewContext();
            const string expression = "${{Если(ПутьСуществует([Поле]), 'да', 'нет')}}";

            Assert.Equal("да", context.EvaluateExpressions(Source, expression, DataPath.Parse("/Док")));
            Assert.Equal("нет", context.EvaluateExpressions(Source, expression, DataPath.RootPath));
            Assert.Equal("Орг/КПП", context.EvaluateExpressions(Source, "${{ [Орг/КПП] }}", DataPath.RootPath));
            Assert.Equal("/Док/Орг/КПП", context.EvaluateExpressions(Source, "${{ [Орг/КПП] }}", DataPath.Parse("/Док")));
            Assert.Equal("true", context.EvaluateExpressions(Source, "${{Если(ПутьСуществует(\"/Док/Поле\"),'true','false')}}"));
        }

        [Fact]
        public void ErrorsComeOutAsExLangExceptions()
        {
            var context = NewContext();

            var undefined = Assert.Throws<UndefinedNodeValueException>(() => context.EvaluateExpressions(Source, "${{ @Нет }}"));
            Assert.Equal("@Нет", undefined.DataRef);
            var invalid = Assert.Throws<InvalidExpressionException>(() => context.EvaluateExpressions(Source, "${{ 1 + }}"));
            Assert.NotNull(invalid.InnerException);
            Assert.Throws<InvalidValueException>(() => context.EvaluateExpressions(Source, "${{ ПутьСуществует('') }}"));
        }

        [Fact]
        public void ProvidersGiveFactoriesThatEvaluateAlike()
        {
            IExpressionFactoryProvider configured =
                ExpressionFactoryProviderFactory.GetInstance().GetProvider(() => new SharedDefaultExpressionFactoryProvider());
            IExpressionFactoryProvider[] providers =
            {
                configured, new SingleThreadExpressionFactoryPerResolveProvider(), new SharedDefaultExpressionFactoryProvider(),
                new SharedSlidingCacheExpressionFactoryProvider()
            };
            foreach (var provider in providers)
            {
                IExpressionFactory factory = provider.GetExpressionFactory();
                var first = new TransformationContext(factory);
                var second = new TransformationContext(factory);
                first.Environment.SetValue("@X", "1");
                second.Environment.SetValue("@X", "2");

                Assert.Equal("1", first.EvaluateExpressions(Source, "${{ @X }}"));
                Assert.Equal("2", second.EvaluateExpressions(Source, "${{ @X }}"));
            }
        }

        [Fact]
        public void SumIsWrittenInWords()
        {
            string text = SumToTextConverter.GetInstance().Convert("1234.56", "rur");

            Assert.StartsWith("одна тысяча двести тридцать четыре", text.ToLower());
            Assert.Contains("56", text);
            Assert.Equal("две тонны", SumToTextConverter.GetInstance().Convert("2.0", "тонна").Trim().ToLower());
        }
    }
}
