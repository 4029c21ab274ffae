/*
 * Splits a dynamic table's rows into iterations, one per output page, and records for each
 * iteration how many dynamic rows it holds and, when needed, how many header and footer rows.
 * GetDynamicTableExportInfo picks one of two layouts by AllowSeparateStaticRows:
 * GetUsualExportInfo treats the header and footer as fixed blocks, while GetExportInfo places
 * header and footer rows one at a time and may spread them over several iterations. Both build a
 * dictionary keyed by iteration index, use GetIterationRowsInfo to fit consecutive dynamic rows
 * into a given height, and wrap the result in a DynamicTableExportInfo. Layout problems are
 * reported to the ErrorRegistry given at construction. After an error the calculation either
 * continues with a fallback height or returns an export info with no iterations.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Keeps no state between calls apart from the error registry, so each call computes a fresh
    /// split from its arguments.
    /// </summary>
    internal class DynamicBehaviorAnalyser
    {
        /// <summary>
        /// Used as the title of every error this class registers.
        /// </summary>
        private const string possubleErrorTitle = "Ошибка разметки динамической таблицы";

        /// <summary>
        /// Set once by the constructor; this class only adds errors to it and never reads them
        /// back.
        /// </summary>
        private ErrorRegistry _errorRegistry;

        internal DynamicBehaviorAnalyser(ErrorRegistry errorRegistry)
        {
            _errorRegistry = errorRegistry;
        }

        private ErrorRegistry ErrorRegistry
        {
            get { return _errorRegistry; }
        }

        /// <summary>
        /// Entry point that passes every argument through unchanged. Tables that allow separate
        /// static rows get the row-by-row header and footer layout; all other tables get the block
        /// layout.
        /// </summary>
        internal DynamicTableExportInfo GetDynamicTableExportInfo(IDynamicTable dynamicTable, 
                                                             int totalRowsCount,
                                                             TableRowsMap headerMap,
                                                             TableRowsMap footerMap,
                                                             TableRowsMap dynamicRowsMap,
                                                             IElementDynamicLocationData dynamicLocationData)
        {
            if (dynamicTable.AllowSeparateStaticRows)
            {
                return GetExportInfo(dynamicTable, totalRowsCount, headerMap, footerMap, dynamicRowsMap, dynamicLocationData);
            }

            return GetUsualExportInfo(dynamicTable, totalRowsCount, headerMap, footerMap, dynamicRowsMap, dynamicLocationData);
        }

        // Работающий алгоритм разбиения строк динамич. табл на страницы
        // количество разбиений равно двум (на первом листе мы видим заголовок и динамич. данные
        // на втором листе видим динамич. табл. данные (повторять заголовок, если надо, мы будем после)
        // дополнительное разбиение происходит на последней странице, когда динамич. данные первого разбиения
        // вместе с GroupFooter не входят на первую страницу
        private DynamicTableExportInfo GetUsualExportInfo(IDynamicTable dynamicTable,
                                                              int totalRowsCount,
                                                              TableRowsMap headerMap,
                                                              TableRowsMap footerMap,
                                                              TableRowsMap dynamicRowsMap,
                                                              IElementDynamicLocationData dynamicLocationData)
        {
            // Keys are iteration indices starting at 0 and added in ascending order, so Count-1 is
            // always the key of the last iteration.
            Dictionary<int, IterationRowsInfo> rowsCountOnIteration = new Dictionary<int, IterationRowsInfo>();

            // A zero or negative row count gives an export info with no iterations and the split
            // flag false.
            if (totalRowsCount <= 0)
            {
                return new DynamicTableExportInfo(totalRowsCount, rowsCountOnIteration);
            } 

            // The table is also read through its printable geometry, which supplies the first-page
            // location and size when no dynamic location applies.
            IPrintableGeometryInfo geometryInfoWPFCtrl = dynamicTable as IPrintableGeometryInfo;  // временно для расчетов

            // Header and footer heights include the extra height recorded in their row maps. For
            // example, a printable header of 20 with modifications of 5 counts as 25.
            Double headerHeight = dynamicTable.PrintableHeaderHeight + headerMap.TotalModificationValue;
            Double footerHeight = dynamicTable.PrintableFooterHeight + footerMap.TotalModificationValue;

            bool split = false;

            // Dynamic rows on the first page start below the header. On additional pages they
            // start below it only when the header is repeated there.
            Point startPoint = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : geometryInfoWPFCtrl.PrintableLocation; 
            startPoint.Y += headerHeight;
            Point startPointOnAddPage = dynamicTable.PrintableLocationOnAdditionalPage;
            if (dynamicTable.RepeatHeader)
            {
                startPointOnAddPage.Y += headerHeight;
            }

            // The first-page height still includes the header at this point; the header is
            // subtracted below, in one of two places depending on the dynamic location.
            Size sizeOnFirstPage = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicSize : geometryInfoWPFCtrl.PrintableSize;
            Size sizeOnAdditionalPage = dynamicTable.PrintableSizeOnAdditionalPage;

            int nextIterationIndex = 0;

            // With a dynamic location and FullExportOnFirstPage set, the whole table must fit on
            // the first page. Otherwise iteration 0 is left empty and layout continues with the
            // additional-page geometry.
            if (dynamicLocationData.ApplyDynamicLocation && dynamicTable.FullExportOnFirstPage)
            {
                IterationRowsInfo fullRowsInfo = GetIterationRowsInfo(startPoint, sizeOnFirstPage,
                                                       dynamicTable.PrintableDefaultRowHeight, 0, totalRowsCount, dynamicRowsMap);

                // Example: first-page height 300, header 40, footer 30, and all 10 rows fit at 25
                // each, giving 250. Since 40+30+250=320 is more than 300, the table moves to the
                // additional page.
                if (fullRowsInfo.DynamicRowsCount < totalRowsCount ||
                    (fullRowsInfo.DynamicRowsCount >= totalRowsCount && (headerHeight+footerHeight+fullRowsInfo.DynamicRowsHeight) > sizeOnFirstPage.Height))
                {
                    split = true;
                    sizeOnFirstPage = sizeOnAdditionalPage;
                    startPoint = startPointOnAddPage;
                    rowsCountOnIteration.Add(nextIterationIndex,new IterationRowsInfo(0,0));
                    nextIterationIndex++;
                }
            }
            else if (dynamicLocationData.ApplyDynamicLocation && headerHeight > sizeOnFirstPage.Height)      // заголовка ДинамТаблицы не хватает на первой странице
            {
                split = true;
                sizeOnFirstPage = new Size(sizeOnAdditionalPage.Width, sizeOnAdditionalPage.Height);
                startPoint = startPointOnAddPage;
                rowsCountOnIteration.Add(nextIterationIndex, new IterationRowsInfo(0, 0));
                nextIterationIndex++;
            }
            else if (dynamicLocationData.ApplyDynamicLocation)
            {
                // Without dynamic location the header height is subtracted in the block below
                // instead.
                sizeOnFirstPage.Height -= headerHeight;
            }

            // This covers the case with no dynamic location and the case where the table moved to
            // the additional-page geometry; in both the header is taken off the first-iteration
            // height here.
            if (!dynamicLocationData.ApplyDynamicLocation || (split && dynamicLocationData.ApplyDynamicLocation))
            {
                try
                {
                    // The WPF Size.Height setter rejects negative values. A header taller than the
                    // available height therefore throws here and is handled by the catch.
                    sizeOnFirstPage.Height -= headerHeight;
                }
                catch
                {
                    string message = "Указанная высота динамической таблицы для первой страницы меньше указанной высоты заголовка таблицы.";
                    this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSize");
                    // The fallback height of 0.1 keeps the size valid so that the calculation can
                    // go on after the error is logged.
                    sizeOnFirstPage.Height = 0.1;
                }
            }

            // The additional-page height loses the header when the header is repeated, or when a
            // dynamic location asks for an additional page.
            if (dynamicTable.RepeatHeader || (dynamicLocationData.ApplyDynamicLocation && dynamicLocationData.CreateAdditionalPage))
            {
                try
                {
                    sizeOnAdditionalPage.Height -= headerHeight;
                }
                catch
                {
                    string message = "Указанная высота динамической таблицы для дополнительных страниц меньше указанной высоты заголовка таблицы";
                    this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                    sizeOnAdditionalPage.Height = 0.1;
                }
            }

            // Index of the next dynamic row still to be placed; iterations take consecutive runs
            // of rows starting from it.
            int currentIterationLastRowIndex = 0;

            // The first iteration uses either the first-page geometry or, after a move, the
            // additional-page geometry that was swapped in above.
            IterationRowsInfo firstIterationRowsInfo = GetIterationRowsInfo(startPoint, sizeOnFirstPage,
                                                       dynamicTable.PrintableDefaultRowHeight, currentIterationLastRowIndex, totalRowsCount, dynamicRowsMap);

            currentIterationLastRowIndex += firstIterationRowsInfo.DynamicRowsCount;
            rowsCountOnIteration.Add(nextIterationIndex, firstIterationRowsInfo);
            nextIterationIndex++;
            // если на первой странице разместили не все строки, будем проверять вторую
            while (currentIterationLastRowIndex < totalRowsCount)
            {
                // Each further iteration starts at the additional-page location and uses the
                // additional-page height, continuing from the next unplaced row.
                IterationRowsInfo additionalRowsInfo = GetIterationRowsInfo(startPointOnAddPage, sizeOnAdditionalPage,
                                                       dynamicTable.PrintableDefaultRowHeight, currentIterationLastRowIndex, totalRowsCount, dynamicRowsMap);

                // An iteration that fits no row would make the loop run forever. It is reported
                // instead, and an export info with no iterations is returned.
                if (additionalRowsInfo.DynamicRowsCount == 0)
                {
                    string message = "Указанные размеры динамической таблицы для дополнительных страниц не могут вместить одну из динамических строк";
                    this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибуты: XSizeOnAdditionalPage, DefaultRowHeight");
                    return new DynamicTableExportInfo(totalRowsCount, new Dictionary<int, IterationRowsInfo>());
                }

                rowsCountOnIteration.Add(nextIterationIndex, additionalRowsInfo);
                nextIterationIndex++;

                currentIterationLastRowIndex += additionalRowsInfo.DynamicRowsCount;
            }

            int iterationCount = rowsCountOnIteration.Count;
            int additionalIterationRowsCount = rowsCountOnIteration[rowsCountOnIteration.Count-1].DynamicRowsCount;

            // The footer is placed below the rows of the last iteration. When it does not fit
            // there, an extra empty iteration is added to carry it.
            if (footerHeight > 0)
            {
                // The first-page height applies only when the last iteration is also the first
                // one.
                Size availSizeOnLastPage = rowsCountOnIteration.Count == 1 ? sizeOnFirstPage : sizeOnAdditionalPage;
                // введено под позицию, на которую должен производится вывод группового футера (п л ю с высота строки заголовка,
                // в случае, если это первая страница)
                double iterationRowsHeight = rowsCountOnIteration[rowsCountOnIteration.Count-1].DynamicRowsHeight;
                // On the first page the header is added to both sides of the comparison, so it
                // cancels out. Example: first-page space 260 after a header of 40, rows 240,
                // footer 30: 280+30 is more than 260+40, so the footer moves.
                iterationRowsHeight += rowsCountOnIteration.Count == 1 ? headerHeight : 0;
                if (iterationRowsHeight + footerHeight > availSizeOnLastPage.Height + (rowsCountOnIteration.Count == 1 ? headerHeight : 0))
                {
                    // If the footer cannot fit even on an empty additional page, the error is
                    // logged and no extra iteration is added.
                    if (sizeOnAdditionalPage.Height < footerHeight)
                    {
                        string message = "Указанная высота динамической таблицы для дополнительных страниц меньше высоты строк Footer";
                        this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                    }
                    else
                    {
                        // The footer iteration has no dynamic rows, and its key equals the current
                        // Count, which continues the key sequence.
                        rowsCountOnIteration.Add(rowsCountOnIteration.Count, new IterationRowsInfo(0, 0));
                    }
                }
            }
            // The split flag tells the export whether the first page was skipped.
            return new DynamicTableExportInfo(totalRowsCount, rowsCountOnIteration, split);
        }

        // написан новый, более правильный механизм разбиения строк динамич. таблицы на страницы.
        // расчет количества страниц, которые займёт динамич. таблица, выполняется на стадии разбаиенния
        // и не может быть переделан на более поздних этапах выполнения алгоритмов
        // разбиение происходит на двух уровнях: сначала разбиение строк на итерации
        // внутри одной итерации идет разбиение на строки заголовка, данные и строки футера.
        internal DynamicTableExportInfo GetExportInfo(IDynamicTable dynamicTable,
                                                      int totalRowsCount,
                                                      TableRowsMap headerMap,
                                                      TableRowsMap footerMap,
                                                      TableRowsMap dynamicRowsMap,
                                                      IElementDynamicLocationData dynamicLocationData)
        {
            // Keys again run from 0 upward. Each entry may carry header rows, dynamic rows and
            // footer rows for one iteration.
            Dictionary<int, IterationRowsInfo> rowsCountOnIteration = new Dictionary<int, IterationRowsInfo>();

            // This is the index of the iteration being filled, not a count of entries, and it can
            // run one ahead of the dictionary.
            int iterationCount = 0;

            IPrintableGeometryInfo geometryInfoWPFCtrl = dynamicTable as IPrintableGeometryInfo;  // временно для расчетов

            Point startPoint = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : geometryInfoWPFCtrl.PrintableLocation; 
            Point startPointOnAddPage = dynamicTable.PrintableLocationOnAdditionalPage;

            Size sizeOnFirstPage = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicSize : geometryInfoWPFCtrl.PrintableSize;
            Size sizeOnAdditionalPage = dynamicTable.PrintableSizeOnAdditionalPage;

            // "сдвиг" для экспорта данных дин. строк (на случай, если первая итерация меняется - выносим туда Footer)
            bool split = false;
            // This is the same full-export-on-first-page check as in the block layout. Here the
            // header and footer heights serve only this test, because below they are summed row by
            // row.
            if (dynamicLocationData.ApplyDynamicLocation && dynamicTable.FullExportOnFirstPage)
            {
                IterationRowsInfo fullRowsInfo = GetIterationRowsInfo(startPoint, sizeOnFirstPage,
                                                       dynamicTable.PrintableDefaultRowHeight, 0, totalRowsCount, dynamicRowsMap);

                Double headerHeight = dynamicTable.PrintableHeaderHeight + headerMap.TotalModificationValue;
                Double footerHeight = dynamicTable.PrintableFooterHeight + footerMap.TotalModificationValue;

                if (fullRowsInfo.DynamicRowsCount < totalRowsCount ||
                    (fullRowsInfo.DynamicRowsCount >= totalRowsCount && (headerHeight + footerHeight + fullRowsInfo.DynamicRowsHeight) > sizeOnFirstPage.Height))
                {
                    split = true;
                    sizeOnFirstPage = sizeOnAdditionalPage;
                    startPoint = startPointOnAddPage;
                    rowsCountOnIteration.Add(iterationCount, new IterationRowsInfo(0, 0));
                    iterationCount++;
                }
            }

            // Header rows are packed greedily. Each row joins the current group if it fits in the
            // iteration's height; otherwise the group is closed and the row opens a group in the
            // next iteration.
            int headerRowsCount = 0;
            double iterationHeight = 0;
            double resultIterationHeight = 0;

            int startHeaderRowIndex = 0;

            // Calculate header height
            for (int i = 0; i < dynamicTable.HeaderRowCount; i++)
            {
                // Only iteration 0 uses the first-page height; every later iteration uses the
                // additional-page height.
                Size iterationAvailSize = iterationCount == 0 ? sizeOnFirstPage : sizeOnAdditionalPage;

                // rowHeight is the row's own height. rowPrintableHeight also adds the rows covered
                // by cells that start in this row, so a spanning block is checked as a whole
                // before its first row is placed.
                double rowHeight = dynamicTable.HeaderRows[i].PrintableHeight + headerMap.GetModificationValue(i);
                double rowPrintableHeight = GetHeaderRowPrintableHeight(dynamicTable, i) + headerMap.GetModificationValue(i);

                // A row that cannot fit on the first page makes the header start on an additional
                // page, leaving an empty header iteration 0. On an additional page this is an
                // error, and header layout stops.
                if (rowPrintableHeight > iterationAvailSize.Height)
                {
                    if (iterationCount == 0)
                    {
                        IterationRowsInfo staticIterationRowsInfo = new IterationRowsInfo(0, 0, 0, RowType.Header);
                        rowsCountOnIteration.Add(iterationCount, staticIterationRowsInfo);
                        iterationCount++;

                        iterationAvailSize = sizeOnAdditionalPage;
                    }
                    else
                    {
                        string message = String.Format("Указанная высота динамической таблицы для дополнительных страниц меньше указанной высоты строки заголовка таблицы. № строки - {0}", i);
                        this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                        break;
                    }
                }

                bool added = false;

                // The comparison uses the row's own height, so the spanned rows are still added
                // one at a time in later passes.
                if (iterationHeight + rowHeight <= iterationAvailSize.Height)
                {
                    iterationHeight += rowHeight;
                    headerRowsCount++;
                    added = true;
                }

                // A group is closed when the iteration became full, when the row did not fit, or
                // when this is the last header row.
                if ((added && iterationHeight >= iterationAvailSize.Height) || (!added || i == dynamicTable.HeaderRowCount - 1))
                {
                    // This keeps the height of the last closed header group, and the dynamic rows
                    // are later placed below it.
                    resultIterationHeight = iterationHeight;

                    IterationRowsInfo staticIterationRowsInfo = new IterationRowsInfo(headerRowsCount, iterationHeight,
                                        startHeaderRowIndex, RowType.Header);

                    rowsCountOnIteration.Add(iterationCount, staticIterationRowsInfo);

                    startHeaderRowIndex += headerRowsCount;

                    iterationHeight = 0;
                    headerRowsCount = 0;

                    // The index advances only when more header rows follow, so the dynamic rows
                    // can share the iteration of the last header group.
                    if (added && i < dynamicTable.HeaderRowCount - 1)
                    {
                        iterationCount++;
                    }

                    // The row that did not fit becomes the first row of a new group in the next
                    // iteration.
                    if (!added)
                    {
                        iterationCount++;
                        iterationHeight = rowHeight;
                        headerRowsCount = 1;

                        // This compares against the height of the iteration that just overflowed,
                        // not the next one.
                        if (rowHeight > iterationAvailSize.Height)
                        {
                            string message = String.Format("Указанная высота динамической таблицы для дополнительных страниц меньше указанной высоты строки заголовка таблицы. № строки - {0}", i);
                            this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                            break;
                        }
                        else if (i == dynamicTable.HeaderRowCount - 1)
                        {
                            // If the overflowing row was the last header row, its one-row group is
                            // stored now because the loop ends here.
                            staticIterationRowsInfo = new IterationRowsInfo(headerRowsCount, iterationHeight,
                                        startHeaderRowIndex, RowType.Header);

                            rowsCountOnIteration.Add(iterationCount, staticIterationRowsInfo);
                        }
                    }
                }
            }

            Size currIterationAvailSize;

            Point currIterationStartPoint;
            
            bool headerOnFirstPage = false;

            // Dynamic rows use the first-page geometry only when the header never advanced past
            // iteration 0.
            if (iterationCount == 0)
            {
                currIterationStartPoint = new Point(startPoint.X, startPoint.Y);
                currIterationAvailSize = new Size(sizeOnFirstPage.Width, sizeOnFirstPage.Height);
            }
            else
            {
                currIterationStartPoint = new Point(startPointOnAddPage.X, startPointOnAddPage.Y);
                currIterationAvailSize = new Size(sizeOnAdditionalPage.Width, sizeOnAdditionalPage.Height);
            }

            // If the header fills the iteration, the dynamic rows start in the next iteration.
            // Otherwise they start directly below the header in the same iteration, in the space
            // that remains.
            if (currIterationAvailSize.Height - resultIterationHeight <= 0)
            {
                iterationCount++;
                headerOnFirstPage = true;
            }
            else
            {
                currIterationStartPoint.Y += resultIterationHeight;

                currIterationAvailSize.Height -= resultIterationHeight;
            }

            int currentIterationLastRowIndex = 0;

            if (totalRowsCount > 0)
            {
                IterationRowsInfo iterationRowsInfo = GetIterationRowsInfo(currIterationStartPoint, currIterationAvailSize,
                                       dynamicTable.PrintableDefaultRowHeight, currentIterationLastRowIndex, totalRowsCount, dynamicRowsMap);

                if (iterationRowsInfo.DynamicRowsCount > 0)
                {
                    // The dynamic rows get their own entry when the header filled its iteration,
                    // or when no entry exists yet at iterationCount. Otherwise they are merged
                    // into the last header entry. Example: one header group at key 0 with
                    // iterationCount 0 gives Count 1 > 0, so the rows are merged into key 0.
                    if (headerOnFirstPage || rowsCountOnIteration.Count <= iterationCount)
                    {
                        rowsCountOnIteration.Add(iterationCount, iterationRowsInfo);
                    }
                    else
                    {
                        rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsCount = iterationRowsInfo.DynamicRowsCount;
                        rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsHeight = iterationRowsInfo.DynamicRowsHeight;
                    }
                    
                    currentIterationLastRowIndex += iterationRowsInfo.DynamicRowsCount;
                }

                // если на первой странице разместили не все строки, будем проверять вторую
                if (iterationRowsInfo.DynamicRowsCount < totalRowsCount)
                {
                    // Every overflow iteration uses the full additional-page height, and its
                    // dynamic rows start at the additional-page location.
                    iterationCount++;

                    currIterationAvailSize = sizeOnAdditionalPage;

                    while (currentIterationLastRowIndex < totalRowsCount)
                    {
                        IterationRowsInfo additionalRowsInfo = GetIterationRowsInfo(startPointOnAddPage, currIterationAvailSize,
                                                                           dynamicTable.PrintableDefaultRowHeight, currentIterationLastRowIndex, totalRowsCount, dynamicRowsMap);

                        // An iteration that fits no row would loop forever, so it is reported and
                        // an export info with no iterations is returned.
                        if (additionalRowsInfo.DynamicRowsCount == 0)
                        {
                            string message = "Указанные размеры динамической таблицы для дополнительных страниц не могут вместить одну из динамических строк";
                            this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибуты: XSizeOnAdditionalPage, DefaultRowHeight");
                            return new DynamicTableExportInfo(totalRowsCount, new Dictionary<int, IterationRowsInfo>());
                        }

                        rowsCountOnIteration.Add(iterationCount, additionalRowsInfo);

                        iterationCount++;

                        currentIterationLastRowIndex += additionalRowsInfo.DynamicRowsCount;
                    }

                    // The loop leaves the index one past the last stored iteration; this step
                    // brings it back to that iteration for the footer.
                    iterationCount--;
                }
            }

            // распределение строк футера. Строки футера не уходят на дополнительную страницу
            // (кроме ситуации, когда первая итерация меняется до Footer)
            Size availSizeOnLastPage = new Size(currIterationAvailSize.Width, currIterationAvailSize.Height);
            // True means the first footer group may go into the last existing iteration instead of
            // a new one.
            bool iterationChanged = false;    // только для первой странцы дин таблицы можем выполнить
            // With no header rows and no dynamic rows, this empty entry gives the footer something
            // to attach to.
            if (rowsCountOnIteration.Count == 0)
            {
                rowsCountOnIteration.Add(iterationCount, new IterationRowsInfo(0, 0));
            }
            // The space left after the last iteration's dynamic rows decides whether the footer
            // can start in that iteration or must open a new one.
            if (availSizeOnLastPage.Height - rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsHeight > 0)
            {
                availSizeOnLastPage.Height -= rowsCountOnIteration[rowsCountOnIteration.Count - 1].DynamicRowsHeight;
                iterationChanged = true;
            }
            else
            {
                // The footer starts in a fresh iteration with the full additional-page height.
                iterationCount++;
                // добавили строку на днополн. страницу
                availSizeOnLastPage = new Size(sizeOnAdditionalPage.Width, sizeOnAdditionalPage.Height);
                iterationChanged = false;
            }

            // The header counters are reused here for the footer rows, and the footer row index
            // restarts at 0.
            headerRowsCount = 0;
            iterationHeight = 0;
            startHeaderRowIndex = 0;

            for (int i = 0; i < dynamicTable.FooterRowCount; i++)
            {
                // Only the first footer group may use the leftover space; after that group is
                // closed, later groups use the additional-page height.
                Size iterationAvailSize = iterationChanged ? availSizeOnLastPage : sizeOnAdditionalPage;

                double rowHeight = dynamicTable.FooterRows[i].PrintableHeight + footerMap.GetModificationValue(i);
                double rowPrintableHeight = GetFooterRowPrintableHeight(dynamicTable, i) + footerMap.GetModificationValue(i);

                // A footer row, together with its spans, that does not fit in the leftover space
                // moves to a fresh iteration. In an iteration that is already fresh, it is an
                // error and footer layout stops.
                if (rowPrintableHeight > iterationAvailSize.Height)
                {
                    if (iterationChanged)
                    {
                        iterationChanged = false;
                        iterationCount++;
                        iterationAvailSize = sizeOnAdditionalPage;
                    }
                    else
                    {
                        string message = String.Format("Указанная высота динамической таблицы для дополнительных страниц меньше указанной высоты строки заголовка таблицы. № строки - {0}", i);
                        this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                        break;
                    }
                }

                bool added = false;

                if (iterationHeight + rowHeight <= iterationAvailSize.Height)
                {
                    iterationHeight += rowHeight;
                    headerRowsCount++;
                    added = true;
                }

                if ((added && iterationHeight >= iterationAvailSize.Height) || (!added || i == dynamicTable.FooterRowCount - 1))
                {
                    // The first group is written into the footer fields of the last existing
                    // iteration; each later group becomes a footer-only iteration.
                    if (iterationChanged || rowsCountOnIteration.Count == 0)
                    {
                        rowsCountOnIteration[rowsCountOnIteration.Count - 1].FooterIterationRowIndex = startHeaderRowIndex;
                        rowsCountOnIteration[rowsCountOnIteration.Count - 1].FooterRowsCount = headerRowsCount;
                        rowsCountOnIteration[rowsCountOnIteration.Count - 1].FooterRowsHeight = iterationHeight;
                    }
                    else
                    {
                        IterationRowsInfo staticIterationRowsInfo = new IterationRowsInfo(headerRowsCount, iterationHeight,
                            startHeaderRowIndex, RowType.Footer);
                        
                        rowsCountOnIteration.Add(iterationCount, staticIterationRowsInfo);
                    }

                    iterationChanged = false;
                    
                    // The index always advances after a footer group, because footer groups never
                    // share an iteration with each other.
                    iterationCount++;
                    
                    startHeaderRowIndex += headerRowsCount;
                    iterationHeight = 0;
                    headerRowsCount = 0;

                    if (!added)
                    {
                        iterationHeight = rowHeight;
                        headerRowsCount = 1;

                        if (rowHeight > iterationAvailSize.Height)
                        {
                            string message = String.Format("Указанная высота динамической таблицы для дополнительных страниц меньше указанной высоты строки заголовка таблицы. № строки - {0}", i);
                            this.ErrorRegistry.RegisterError(possubleErrorTitle, message, "Печатный элемент: DynamicTable, атрибут: XSizeOnAdditionalPage");
                            break;
                        }
                        else if (i == dynamicTable.FooterRowCount - 1)
                        {
                            // If the overflowing row was the last footer row, its one-row group is
                            // stored now because the loop ends here.
                            IterationRowsInfo staticIterationRowsInfo = new IterationRowsInfo(headerRowsCount, iterationHeight,
                            startHeaderRowIndex, RowType.Footer);

                            rowsCountOnIteration.Add(iterationCount, staticIterationRowsInfo);
                        }
                    }
                }
            }

            // The split flag becomes UseSecondPageAsFirst on the result.
            return new DynamicTableExportInfo(totalRowsCount, rowsCountOnIteration, split);
        }

        /// <summary>
        /// Gives the height of a footer row, including the rows spanned by its cells, by delegating
        /// to the shared span calculation.
        /// </summary>
        private double GetFooterRowPrintableHeight(IDynamicTable dynamicTable, int rowIndex)
        {
            return GetStaticPartPrintableHeight(dynamicTable.FooterCells, dynamicTable.FooterRows, rowIndex);
        }

        private double GetHeaderRowPrintableHeight(IDynamicTable dynamicTable, int rowIndex)
        {
            return GetStaticPartPrintableHeight(dynamicTable.HeaderCells, dynamicTable.HeaderRows, rowIndex);
        }

        /// <summary>
        /// Sums the heights from rowIndex through the largest RowSpan among the cells that start in
        /// that row. rowSpan starts at 1, so a row without spanning cells returns its own height.
        /// Example: a cell at row 2 with RowSpan 3 sums rows 2, 3 and 4.
        /// </summary>
        private double GetStaticPartPrintableHeight(StaticCellCollection staticCells, StaticRowCollection staticRows, int rowIndex)
        {
            int rowSpan = 1;

            foreach (StaticTableCell constCell in staticCells)
            {
                if (constCell.Row == rowIndex && constCell.RowSpan > rowSpan)
                {
                    rowSpan = constCell.RowSpan;
                }
            }

            double result = 0;

            for (int i = rowIndex; i < rowIndex + rowSpan; i++)
            {
                result += staticRows[i].PrintableHeight;
            }

            return result;
        }

        /// <summary>
        /// Returns two numbers: the iteration count and the row count of the last iteration. The
        /// first iteration holds firstIterationRowsCount rows and each later one holds
        /// additionalIterationRowsCount. Example: total 25, first 10, additional 6: the remainder
        /// goes 15, 9, 3, -3, which gives 4 iterations and 3 rows in the last.
        /// </summary>
        private int[] GetDynamicIterationCount(int totalRowsCount, int firstIterationRowsCount, int additionalIterationRowsCount)
        { 
            // вычисляем, на сколько частей пойдёт разбиение (кол-во итераций) и кол-во строк в последней итерации
            // результирующий массив: [кол-во итераций], [кол-во строк в последней итерации]
            int iterationCount = firstIterationRowsCount == 0 ? 0 : 1;
            int lastIterationRowsCount = 0;

            int calculatedValue = totalRowsCount - firstIterationRowsCount;
 
            // When the first iteration holds more rows than there are, all rows fall into that
            // single iteration.
            if (calculatedValue < 0)
            {
                lastIterationRowsCount = totalRowsCount;
            }
            else
            {
                lastIterationRowsCount = additionalIterationRowsCount < calculatedValue ? additionalIterationRowsCount : calculatedValue;

                // The loop is skipped when either capacity is zero; with an additional capacity of
                // 0 the remainder would never decrease.
                if (firstIterationRowsCount != 0 && additionalIterationRowsCount != 0)
                {
                    while (calculatedValue > 0)
                    {
                        calculatedValue = calculatedValue-additionalIterationRowsCount;
                        iterationCount++;
                        if (calculatedValue < additionalIterationRowsCount && calculatedValue > 0)
                            lastIterationRowsCount = calculatedValue;
                    }
                }
            }

            return new int[]{iterationCount, lastIterationRowsCount};
        }

        //  метод определения фактического размера итерации полностью визуальный
        private IterationRowsInfo GetIterationRowsInfo(Point startPoint, Size parentContainerSize, double defaultRowHeight,
                                                       int dynamicRowIndex, int totalRowsCount, TableRowsMap dynamicRowsMap)
        {
            int iterationRowsCount = 0;

            // границу, которую далее будем проверять
            double borderRowYCoordValue = startPoint.Y + parentContainerSize.Height + 1;

            // Kept fixed at the start of the iteration; progress is tracked through
            // resultRowsHeight instead.
            double currentYCoordValue = startPoint.Y;

            double resultRowsHeight = 0;

            // Rows are taken in order while the next row still ends at or before the border, and a
            // row height of zero stops the loop. Example: start Y 100, height 200, rows 25 each:
            // the border is 301, 8 rows end at 300, and a ninth would end at 325, so 8 rows fit.
            do
            {
                double currentRowHeight = defaultRowHeight + dynamicRowsMap.GetModificationValue(dynamicRowIndex);

                if (currentRowHeight == 0 ||
                    currentYCoordValue + resultRowsHeight + currentRowHeight > borderRowYCoordValue)
                    break;

                dynamicRowIndex++;
                resultRowsHeight += currentRowHeight;
                iterationRowsCount++;
            } while (dynamicRowIndex < totalRowsCount);

            // The height covers only the dynamic rows placed, and the caller uses it to position
            // footers and to check the remaining space.
            return new IterationRowsInfo(iterationRowsCount, resultRowsHeight);
        }
    }
}
