/*
 * Wraps PdfTextBoxCreator so that equal text boxes can share one instance. Each creation call
 * delegates to the wrapped creator, then looks the resulting text box up in an object storage
 * keyed by the text box itself. If the storage already returns an object for that key, that object
 * replaces the new one; otherwise the new text box is stored under itself. The storage lives as
 * long as this creator, so reuse spans all calls made on the same instance.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
 class PdfTextBoxCreatorWithPooling : IPdfTextBoxCreator
 {
   private readonly PdfTextBoxCreator _pdfTextBoxCreator;
   private readonly ObjectsStorage<ITextBox, ITextBox> _pool = new ObjectsStorage<ITextBox, ITextBox>();


   public PdfTextBoxCreatorWithPooling(PdfTextBoxCreator pdfTextBoxCreator)
   {
     _pdfTextBoxCreator = pdfTextBoxCreator;
   }
   public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, TextBoxDynamicModification textBoxDynamicModification, IElementDynamicLocationData dynamicLocationData)
   {
     var res = _pdfTextBoxCreator.CreatePrintableElement(xamlControl, data, textBoxDynamicModification, dynamicLocationData);
     Pool(res);
     return res;
   }

   /// <summary>
   /// Replaces only the first ITextBox found in the list, in place; later elements, such as a
   /// border rectangle, stay as created.
   /// </summary>
   private void Pool(IList<IPrintableElement> elements)
   {
     for (var index = 0; index < elements.Count; index++)
     {
       var textBox = elements[index] as ITextBox;
       if (textBox != null)
       {
         elements[index] = Pool(textBox);
         return;
       }
     }
   }

   private ITextBox Pool(ITextBox textBox)
   {
     var pooledItem = _pool.GetObject(textBox);
     if (pooledItem != null)
       return pooledItem;
     _pool.AddObject(textBox, textBox);
     return textBox;
   }

   public ITextBox CreateSimpleTextBox(string data, Point location, Size size)
   {
     var res = _pdfTextBoxCreator.CreateSimpleTextBox(data, location, size);

     res = Pool(res);
     return res;
   }

   public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, Point location, Size size, PrintableModel.Font overridedFont)
   {
     var res = _pdfTextBoxCreator.CreatePrintableElement(xamlControl, data, location, size, overridedFont);
     Pool(res);
     return res;
   }
 }
}
