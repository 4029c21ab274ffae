using System.Collections.Generic;
using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;
using Xunit;

namespace WELTERIX.DocEngine.Tests.FnsTxt
{
    public class FnsTxtExportTests
    {
        private const string ExportTemplate =
            "<DocumentTransformation>" +
            "<Precalculation><DefineConstant Name=\"Вид\"><Value>${{ 'код' + '1' }}</Value></DefineConstant></Precalculation>" +
            "<StatusTips><Title>Отчет ${{ 1 + 1 }}</Title><StatusTip><SourceNode DataRef=\"/Файл/ИдФайл\"/></StatusTip>" +
            "<StatusTip><IfTrue>false</IfTrue><Value>скрыто</Value></StatusTip></StatusTips>" +
            "<Counters><Counter><Name>Строк</Name><RegExp>^Сумма$</RegExp></Counter></Counters>" +
            "<OutputCasing>Upper</OutputCasing>" +
            "<FileName>${{ 'NO_' + @Вид + '_' + @Строк + '.txt' }}</FileName>" +
            "<Encoding>windows-1251</Encoding>" +
            "<Content>" +
            "<Text><Value>@@@</Value></Text>" +
            "<TargetNode NodeName=\"ИдФайл\"><SourceNode DataRef=\"/Файл/ИдФайл\"/></TargetNode>" +
            "<TargetNode NodeName=\"ВсегоСтрок\" Delayed=\"true\"><Value>${{ @Строк }}</Value></TargetNode>" +
            "<TargetArray SourceGroup=\"/Файл/Строки\"><Content>" +
            "<TargetNode NodeName=\"Сумма\"><SourceNode DataRef=\"Сумма\"/></TargetNode>" +
            "<TargetNode NodeName=\"Прим\"><SourceNode DataRef=\"Нет\"/><DefaultValue>пусто</DefaultValue></TargetNode>" +
            "</Content></TargetArray>" +
            "<Switch><Mode Test=\"${{ @Вид = 'код2' }}\"><TargetNode NodeName=\"Режим\"><Value>второй</Value></TargetNode></Mode>" +
            "<Mode Test=\"${{ @Вид = 'код1' }}\"><TargetNode NodeName=\"Режим\"><Value>первый</Value></TargetNode></Mode>" +
            "<Default><TargetNode NodeName=\"Режим\"><Value>иной</Value></TargetNode></Default></Switch>" +
            "</Content></DocumentTransformation>";

        private static readonly XmlRepresentation Source = XmlRepresentation.Create("9900403_1.00.zip",
            "<document><group name=\"Файл\"><data name=\"ИдФайл\">no_1</data><group name=\"Строки\">" +
            "<group name=\"[0]\"><data name=\"Сумма\">10</data></group>" +
            "<group name=\"[1]\"><data name=\"Сумма\">20</data></group></group></group></document>");

        public FnsTxtExportTests()
        {
            TemplateStore.Write("9900403_1.00.zip", new Dictionary<string, string> { { "fnstxt-export", ExportTemplate } });
        }

        [Fact]
        public void ExportsLinesInTemplateEncoding()
        {
            var stream = new MemoryStream();
            string fileName;
            Encoding encoding;

            new FnsTxtExporter().Export(Source, stream, out fileName, out encoding);

            Assert.Equal(1251, encoding.CodePage);
            Assert.Equal("NO_код1_2.txt", fileName);
            Assert.Equal("@@@\r\nИдФайл:NO_1\r\nВсегоСтрок:2\r\nСумма:10\r\nПрим:ПУСТО\r\nСумма:20\r\nПрим:ПУСТО\r\nРежим:ПЕРВЫЙ\r\n",
                Encoding.GetEncoding(1251).GetString(stream.ToArray()).Replace(System.Environment.NewLine, "\r\n"));
        }

        [Fact]
        public void StatusTipsAreWrittenToRepresentation()
        {
            var target = XmlRepresentation.CreateEmptyEditable("h");

            new FnsTxtExporter().ExportStatusTips(Source, target);

            Assert.Equal("Отчет 2", target.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Титул")));
            Assert.Equal("no_1", target.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Запись/[0]/Значение")));
            Assert.True(target.HasPath(DataPath.Parse("/Файл/Пакет/[0]/Запись/[1]")));
            Assert.Null(target.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Запись/[1]/Значение")));
        }
    }
}
