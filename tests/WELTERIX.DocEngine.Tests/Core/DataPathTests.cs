using System;
using RalleTro.WELTERIX.DocEngine;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Core
{
    public class DataPathTests
    {
        [Fact]
        public void ParseTellsAbsoluteFromRelativeAndNormalizes()
        {
            var absolute = DataPath.Parse("/Файл/./Пакет/Лишнее/../[2]/");
            Assert.IsType<AbsoluteDataPath>(absolute);
            Assert.Equal(new[] { "Файл", "Пакет", "[2]" }, absolute.PathComponents);
            Assert.Equal("/Файл/Пакет/[2]", absolute.PathAsString);
            Assert.Equal("[2]", absolute.LastPathComponent);

            var relative = DataPath.Parse("../Сведения.Доп");
            Assert.IsType<RelativeDataPath>(relative);
            Assert.Equal("../Сведения.Доп", (string)relative);
            Assert.Null((string)(DataPath)null);

            var raw = DataPath.Parse("a/./b", false);
            Assert.Equal(raw, DataPath.Parse(raw.PathAsString, false));
            Assert.Throws<ArgumentException>(() => DataPath.Parse(""));
        }

        [Fact]
        public void CombineKeepsKindAndAbsoluteWins()
        {
            var basePath = DataPath.Parse("/Файл/Пакет");
            Assert.Equal(DataPath.Parse("/Файл/[0]"), basePath.Combine(DataPath.Parse("../[0]")));
            Assert.Same(basePath, DataPath.Parse("Док").Combine(basePath));
            Assert.Equal(DataPath.Parse("/[3]"), DataPath.Combine(null, DataPath.CreateIndexedPath(3)));
            Assert.Equal(DataPath.Parse("x/y"), DataPath.EmptyPath.Combine(DataPath.Parse("x/y")));
            Assert.NotEqual(DataPath.Parse("x"), DataPath.Parse("/x"));
            Assert.Equal(DataPath.Parse("/a/b").GetHashCode(), DataPath.Parse("/a/./b", false).GetHashCode());
            Assert.Equal(DataPath.Parse("/a"), DataPath.Parse("/a/b").GetThisPathWithoutLastPathComponent());
        }

        [Fact]
        public void StepHelpersRecognizeComponents()
        {
            int index;
            Assert.True(DataPath.TryToExtractIndex("[12]", out index));
            Assert.Equal(12, index);
            Assert.False(DataPath.TryToExtractIndex("Пакет", out index));
            Assert.False(DataPath.TryToExtractIndex("[*]", out index));
            Assert.True(DataPath.IsStepToAllChildren("[*]"));
            Assert.True(DataPath.IsStepToAllChildren("*"));
            Assert.True(DataPath.IsStepToParent(".."));
            Assert.True(DataPath.IsStepToCurrent("."));
        }
    }
}
