using System.Collections.Generic;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Разбиение печатных страниц на разделы и группы по их PageDescriptor
    /// </summary>
    internal static class SectionHelper
    {
        /// <summary>
        /// Подряд идущие страницы с одним именем раздела образуют раздел (атрибуты раздела берутся
        /// с первой страницы), подряд идущие страницы раздела с одним именем группы - группу;
        /// страница без имени группы составляет группу одна.
        /// </summary>
        internal static List<Section> DividePagesToSections(IList<PrintableWpfPage> printableWpfPages)
        {
            var sections = new List<Section>();
            Section section = null;
            Group group = null;
            foreach (var page in printableWpfPages)
            {
                var descriptor = ((FrameworkElement)page.ControlTreeRoot).Resources["PageDescriptor"] as PageDescriptor ?? new PageDescriptor();
                if (section == null || section.Name != descriptor.SectionName)
                {
                    section = new Section
                        {
                            Name = descriptor.SectionName,
                            BoundTo = descriptor.BoundTo,
                            IsMultiple = descriptor.SectionIsMultiple,
                            IsOptional = descriptor.SectionIsOptional,
                            OptionalExportCondition = descriptor.OptionalExportCondition
                        };
                    sections.Add(section);
                    group = null;
                }

                section.AddPrintableWpfPage(page);
                if (group != null && !string.IsNullOrEmpty(descriptor.GroupName) && group.Name == descriptor.GroupName)
                {
                    group.AddPrintableWpfPage(page);
                }
                else
                {
                    group = new Group(descriptor.GroupName, page);
                    section.AddGroup(group);
                }
            }

            return sections;
        }
    }
}
