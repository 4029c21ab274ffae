using System.Linq;
using System.Xml;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL
{
    /// <summary>
    /// Fills one target value from an import descriptor. Precedence is fixed: an &lt;IfEmpty&gt;
    /// default is computed first, a &lt;Value&gt; block overrides it and ends the import, otherwise
    /// a &lt;Source&gt; cell can override the default, and &lt;CopyNode&gt; runs afterwards in
    /// either of those last cases.
    /// </summary>
    internal class ImportStaticNode : ImportNode
    {
        public ImportStaticNode(DataPath currentRepresentationLocation, XmlNode importDescriptorNode, ImportNode parent)
            : base(currentRepresentationLocation, importDescriptorNode, parent)
        {
        }

        public override void Import()
        {
            string value = null;
            //Выставляется значение по умолчанию, если ячейка пустая
            if (GetImportDescriptorNode().SelectSingleNode("./IfEmpty") != null)
            {
                // The default is computed before any cell is read, so it must not depend on the
                // cell value being imported here.
                string ifEmptyExpression = GetImportDescriptorNode().SelectSingleNode("./IfEmpty").InnerText;
                if (GetTransformationContext().ExpressionEvaluationNeeded(ifEmptyExpression))
                {
                    value = 
                        GetTransformationContext().EvaluateExpressions(
                        GetRepresentation(), ifEmptyExpression, GetCurrentRepresentationLocation());
                }
                else
                {
                    value = ifEmptyExpression;
                }
            }
            //Если в блоке <Value> содержится выражение, то импортируется результат выражения
            if (GetImportDescriptorNode().SelectSingleNode("./Value") != null)
            {
                string valueExpression = GetImportDescriptorNode().SelectSingleNode("./Value").InnerText;
                if (GetTransformationContext().ExpressionEvaluationNeeded(valueExpression))
                {
                    value = GetTransformationContext().EvaluateExpressions(GetRepresentation(), valueExpression, GetCurrentRepresentationLocation());
                }
                else
                {
                    value = valueExpression;
                }


                // An empty or null result writes nothing, so an existing value at the target stays
                // in place.
                if (!string.IsNullOrEmpty(value))
                {
                    GetRepresentation().SetDataValue(GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath()), value);
                }
                // Returning here means <Source> and <CopyNode> are ignored whenever <Value> is
                // present, even if its result was empty.
                return;
            }

            //Если атрибут SourcePath содержит строку вида "Лист1.RC2", то она рассматривается как адрес ячейки, значение которой 
            //должно быть записано в представление.
            if (GetImportDescriptorNode().SelectSingleNode("./Source") != null)
            {
                // A <Source> element without a SourcePath attribute throws here, because the
                // attribute is dereferenced directly.
                string excelPath = GetImportDescriptorNode().SelectSingleNode("./Source").Attributes["SourcePath"].Value;

                // The parallax value is passed with the address, so the same descriptor can read a
                // shifted cell on each pass.
                string cellValue = new ExcelValueGetter(GetExcelReader(), GetCurrentPage()).GetValue(excelPath, GetParallax());
                //Если ячейка пустая, остается значение по умолчанию
                if (!string.IsNullOrEmpty(cellValue))
                {
                    value = cellValue;
                }
                //Значение вносится в представление только если оно было найдено в Excel-документе или задано по умолчанию
                if (!string.IsNullOrEmpty(value))
                {
                    //при этом значение заносится под путем TargetPath, и если TargetPath не определен или пуст, то - под путем CurrentPath
                    GetRepresentation().SetDataValue(GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath()), value);
                }
            }

            //Если присутствует блок <CopyNode>, то выполняется копирование всех значений из поддерева, корнем которого 
            //является путь, указанный в атрибуте Contents, в тот фрагмент представления, который определяется путем
            //GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath()). Копируются значения изо всех реквизитов поддерева, 
            //из которых можно считать данные, посредством метода представления GetValue().
            XmlNode copyNodeRootDescriptorNode = GetImportDescriptorNode().SelectSingleNode("./CopyNode");
            if (copyNodeRootDescriptorNode != null)
            {
                string copyNodeRootPath = copyNodeRootDescriptorNode.Attributes["Contents"].Value;
                // The Contents path is relative to the current location, just like the target
                // path.
                DataPath sourcePath = GetCurrentRepresentationLocation().Combine(DataPath.Parse(copyNodeRootPath, false));
                DataPath targetPath = GetCurrentRepresentationLocation().Combine(GetRelatedTargetPath());
                CopyNode(sourcePath, targetPath);
            }
        }

        /// <summary>
        /// Recursively copies every readable data value and child group under source into target.
        /// Value names are kept as they are.
        /// </summary>
        private void CopyNode(DataPath source, DataPath target)
        {
            foreach (string name in GetRepresentation().GetChildDataNames(source))
            {
                DataPath sourceDataPath = DataPath.Parse(source + "/" + name);
                DataPath targetDataPath = DataPath.Parse(target + "/" + name);
                GetRepresentation().SetDataValue(targetDataPath, GetRepresentation().GetValue(sourceDataPath));
            }
            foreach (string name in GetRepresentation().GetChildGroupNames(source))
            {
                DataPath sourceGroupPath = DataPath.Parse(source + "/" + name);
                DataPath targetGroupPath;
                // Indexed groups such as "[0]" are appended after the groups the target already
                // has. With two existing target groups, a source "[0]" becomes "[2]", so repeated
                // copies add entries instead of overwriting.
                if (name.StartsWith("["))
                {
                    // The count is taken again for each group, so several indexed groups from one
                    // source land at consecutive indices.
                    int count = GetRepresentation().GetChildGroupNames(target).Count();
                    targetGroupPath = DataPath.Parse(target + "/[" + count + "]");
                }
                else
                {
                    targetGroupPath = DataPath.Parse(target + "/" + name);
                }
                CopyNode(sourceGroupPath, targetGroupPath);
            }
        }
    }
}
