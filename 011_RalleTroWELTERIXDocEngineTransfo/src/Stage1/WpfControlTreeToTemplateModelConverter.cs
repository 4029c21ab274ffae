using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	/// <summary>
	/// The walk is an iterative depth-first traversal driven by explicit stacks, so tree depth does
	/// not use call-stack depth.
	/// </summary>
	internal static class WpfControlTreeToTemplateModelConverter
	{
		private class TreeAction
		{
			public static TreeAction ProcessElement(DependencyObject dependencyObject)
			{
				return new TreeAction(dependencyObject, false);
			}

			public static TreeAction JustPop()
			{
				return new TreeAction(null, true);
			}

			private TreeAction(DependencyObject dependencyObject, bool justPop)
			{
				Element = dependencyObject;
				ShouldPop = justPop;
			}

			public DependencyObject Element
			{
				get;
				private set;
			}

			public bool ShouldPop
			{
				get;
				private set;
			}
		}

		private static IExDependencyObject ConvertElement(DependencyObject dependencyObject, IXamlToTemplateElementConverterFactory converterFactory)
		{
			return converterFactory.GetConvertor(dependencyObject.GetType()).Convert(dependencyObject, converterFactory);
		}

		/// <summary>
		/// currentActions holds pending work. results holds the converted ancestors whose children
		/// are still pending, with the root at the bottom.
		/// </summary>
		public static IExDependencyObject ConvertAbstractTree(DependencyObject dependencyObject, IXamlToTemplateElementConverterFactory converterFactory)
		{
			var currentActions = new Stack<TreeAction>();
			var results = new Stack<IExDependencyObject>();

			currentActions.Push(TreeAction.ProcessElement(dependencyObject));

			while (currentActions.Count > 0)
			{
				var current = currentActions.Pop();
				if (current.ShouldPop)
				{
					// This marker is reached after all children of an element have been processed,
					// and it retires that element as the current parent.
					results.Pop();
					continue;
				}

				var convertedElement = ConvertElement(current.Element, converterFactory);

				if (results.Count > 0)
				{
					var parent = results.Peek();
					var parentElement = parent as ExFrameworkElement;
					// A converted parent that is not an ExFrameworkElement cannot take children.
					// This case arises only when its source element has children.
					if (!(parent is ExFrameworkElement))
					{
						throw new InvalidOperationException(
							$"Текущи элемнт в целевом дереве не может иметь потомков, хотя исходное дерево может. Исходны элемент: {current} целевой элемент: {parent}");
					}

					parentElement.AddChild(convertedElement);
				}
				else
				{
					// The root is pushed here and pushed again if it has children. JustPop removes
					// only the second copy, which leaves the root for the final Peek.
					results.Push(convertedElement);
				}

				bool isFirst = true;
				// Children are pushed in reverse so they pop, and are added, in logical order. For
				// a root with children A and B, the stack holds JustPop, B, A, with A on top.
				// Leaves are never pushed on results, so they need no JustPop.
				foreach (var child in LogicalTreeHelper.GetChildren(current.Element).OfType<DependencyObject>().Reverse())
				{
					if (isFirst)
					{
						results.Push(convertedElement);
						currentActions.Push(TreeAction.JustPop());
						isFirst = false;
					}

					currentActions.Push(TreeAction.ProcessElement(child));
				}
			}

			return results.Peek();
		}
	}
}
