/*
 * Builds one expression tree from a flat list of operand and operator nodes. The public
 * BuildExpressionTree copies the list and runs CollapseCenters, which folds each multi-entry
 * ternary middle into one wrapped entry. The private range overload then picks a root operator and
 * hands off to the unary, binary or ternary builder, which recurse on the sub-ranges. Input
 * operator nodes gain children in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime.Tree;

namespace Antlr.Runtime.Expressions
{
	public class PrecedenceTreeCreator
	{
		/// <summary>
		/// Type of the wrapper nodes around folded ternary middles; the public entry point rejects
		/// input entries of this type.
		/// </summary>
		private const int PrecedenceTreeType = -2;
		private readonly OperatorGroup[] _operatorGroups;

		public PrecedenceTreeCreator(params OperatorGroup[] operatorGroups)
		{
			_operatorGroups = operatorGroups;
		}

		private static ITree GetExpressionTree(ITree tree)
		{
			if (tree.Type == PrecedenceTreeType)
				return tree.GetChild(0);

			return tree;
		}

		public ITree BuildExpressionTree(ITreeAdaptor adaptor, List<BaseTree> expressionElements)
		{
			if (adaptor == null)
				throw new ArgumentNullException("adaptor");
			if (expressionElements == null)
				throw new ArgumentNullException("expressionElements");
			if (expressionElements.Any(i => i == null || i.Type == PrecedenceTreeType))
				throw new ArgumentException();

			if (expressionElements.Count == 1)
				return expressionElements[0];

			// CollapseCenters removes and inserts entries, so it works on a copy; the nodes are
			// still shared with the caller's list.
			expressionElements = new List<BaseTree>(expressionElements);
			CollapseCenters(adaptor, expressionElements, 0, 0);
			return BuildExpressionTree(adaptor, expressionElements, 0, expressionElements.Count - 1);
		}

		/// <summary>
		/// At startIndex the operator is prefix and takes the rest of the range; otherwise it is at
		/// stopIndex and takes everything before it.
		/// </summary>
		private ITree BuildExpressionTree(ITreeAdaptor adaptor, List<BaseTree> expressionElements, int startIndex, int stopIndex, UnaryOperator op, int position)
		{
			ITree child;
			if (position == startIndex)
			{
				child = BuildExpressionTree(adaptor, expressionElements, startIndex + 1, stopIndex);
			}
			else
			{
				child = BuildExpressionTree(adaptor, expressionElements, startIndex, stopIndex - 1);
			}

			ITree node = expressionElements[position];
			// With a rewrite type, the childless operator leaf is swapped for a new node of that
			// type with the same token; the leaf must be a CommonTree.
			if (op.RewriteType != 0)
			{
				if (node.ChildCount > 0)
					throw new InvalidOperationException();

				node = (ITree)adaptor.Create(op.RewriteType, ((CommonTree)node).Token);
			}

			adaptor.AddChild(node, GetExpressionTree(child));
			return node;
		}

		private ITree BuildExpressionTree(ITreeAdaptor adaptor, List<BaseTree> expressionElements, int startIndex, int stopIndex, BinaryOperator op, int position)
		{
			ITree leftChild = BuildExpressionTree(adaptor, expressionElements, startIndex, position - 1);
			ITree rightChild = BuildExpressionTree(adaptor, expressionElements, position + 1, stopIndex);

			ITree node = expressionElements[position];
			if (op.RewriteType != 0)
			{
				if (node.ChildCount > 0)
					throw new InvalidOperationException();

				node = (ITree)adaptor.Create(op.RewriteType, ((CommonTree)node).Token);
			}

			adaptor.AddChild(node, GetExpressionTree(leftChild));
			adaptor.AddChild(node, GetExpressionTree(rightChild));
			return node;
		}

		/// <summary>
		/// The start token node becomes the root over three operands; the stop token at
		/// secondPosition is left out of the tree.
		/// </summary>
		private ITree BuildExpressionTree(ITreeAdaptor adaptor, List<BaseTree> expressionElements, int startIndex, int stopIndex, TernaryOperator op, int firstPosition, int secondPosition)
		{
			ITree leftChild = BuildExpressionTree(adaptor, expressionElements, startIndex, firstPosition - 1);
			ITree middleChild = BuildExpressionTree(adaptor, expressionElements, firstPosition + 1, secondPosition - 1);
			ITree rightChild = BuildExpressionTree(adaptor, expressionElements, secondPosition + 1, stopIndex);

			ITree node = expressionElements[firstPosition];
			if (op.RewriteType != 0)
			{
				if (node.ChildCount > 0)
					throw new InvalidOperationException();

				node = (ITree)adaptor.Create(op.RewriteType, ((CommonTree)node).Token);
			}

			adaptor.AddChild(node, GetExpressionTree(leftChild));
			adaptor.AddChild(node, GetExpressionTree(middleChild));
			adaptor.AddChild(node, GetExpressionTree(rightChild));

			return node;
		}

		/// <summary>
		/// Returns the right token when the first group holding this type has it as a ternary
		/// operator, otherwise 0, meaning no ternary starts here.
		/// </summary>
		private int LookupTernaryStopType(int startType)
		{
			int group;
			TernaryOperator op = FindOperator(startType, out group) as TernaryOperator;
			if (op != null)
			{
				return op.RightToken;
			}

			return 0;
		}

		/// <summary>
		/// Folds each ternary middle into one entry. For a ? b + c : d, the top call sees '+' two
		/// slots after '?', recurses with ':' as the stop token, builds b + c and replaces those
		/// three entries with one wrapper, leaving a ? W : d.
		/// </summary>
		private void CollapseCenters(ITreeAdaptor adaptor, List<BaseTree> newElements, int startIndex, int stopTokenType)
		{
			int queryEndIndex = -1;
			int collapseTarget = -1;
			int nextStopToken = 0;

			if (stopTokenType != 0)
			{
				for (int i = startIndex + 1; i < newElements.Count; i++)
				{
					if (newElements[i].Type == stopTokenType)
					{
						queryEndIndex = i;
						break;
					}
				}
			}

			// Check each of the items to see if the current operator is ternary
			for (int i = startIndex + 1; i < newElements.Count; i++)
			{
				nextStopToken = LookupTernaryStopType(newElements[i].Type);
				if (nextStopToken != 0)
				{
					// A middle already one entry long needs no fold; a ternary start too close to
					// the end is still a target, so the nested call looks for its stop token.
					if (i + 2 >= newElements.Count || newElements[i+2].Type != nextStopToken)
					{
						collapseTarget = i;
						break;
					}
				}
			}

			if (queryEndIndex >= 0 || collapseTarget >= 0)
			{
				// We encountered a nested ternary operator
				if (queryEndIndex >= 0)
				{
					// Note that we don't have to consider collapseTarget because the ends that we find are the valid ones
					if (collapseTarget == -1 || collapseTarget > queryEndIndex)
					{
						// Temporary operator chain on which to operate, then an overwrite
						ITree chain = BuildExpressionTree(adaptor, newElements, startIndex + 1, queryEndIndex - 1);
						// The wrapper's reserved type keeps later type-based scans from reading
						// the folded root's token as an operator.
						chain = (ITree)adaptor.BecomeRoot(adaptor.Create(PrecedenceTreeType, ""), chain);

						newElements.RemoveRange(startIndex + 1, queryEndIndex - startIndex - 1);
						newElements.Insert(startIndex + 1, (BaseTree)chain);
						// The ternary now fills startIndex to startIndex+2, so scanning resumes
						// past its stop token with none expected.
						CollapseCenters(adaptor, newElements, startIndex + 3, 0);
						return;
					}
				}

				// collapse the chain
				CollapseCenters(adaptor, newElements, collapseTarget, nextStopToken);
				CollapseCenters(adaptor, newElements, startIndex, stopTokenType);
				return;
			}

			// A stop token was expected but never found in the rest of the list: a syntax error
			// that the parser reports.
			if (stopTokenType != 0)
				throw new MismatchedTokenException(stopTokenType, null);
		}

		private ITree BuildExpressionTree(ITreeAdaptor adaptor, List<BaseTree> expressionElements, int startIndex, int stopIndex)
		{
			if (startIndex == stopIndex)
			{
				return expressionElements[startIndex];
			}

			for (int op = 0; op < _operatorGroups.Length; op++)
			{
				OperatorGroup group = _operatorGroups[op];

				// Left-to-right groups scan backward and right-to-left groups scan forward, so the
				// operator chosen as root is the one that binds last.
				int opLevelStartIndex = group.Associativity == OperatorAssociativity.LeftToRight ? stopIndex : startIndex;
				int opLevelStopIndex = group.Associativity == OperatorAssociativity.LeftToRight ? startIndex - 1 : stopIndex + 1;
				int opLevelStep = group.Associativity == OperatorAssociativity.LeftToRight ? -1 : 1;
				// For a - b - c in a left-to-right group, the scan from the end finds the second
				// '-', giving (a - b) - c.
				for (int i = opLevelStartIndex; i != opLevelStopIndex; i += opLevelStep)
				{
					// Entries with children are built subtrees or folded middles, so they count as
					// operands.
					if (expressionElements[i].ChildCount > 0)
						continue;

					Operator opInfo;
					if (!group.TryGetOperator(expressionElements[i].Type, out opInfo))
						continue;

					UnaryOperator unaryOp = opInfo as UnaryOperator;
					if (unaryOp != null)
					{
						if (i == startIndex || i == stopIndex)
							return BuildExpressionTree(adaptor, expressionElements, startIndex, stopIndex, unaryOp, i);
					}

					BinaryOperator binaryOp = opInfo as BinaryOperator;
					if (binaryOp != null)
					{
						if (i != startIndex && i != stopIndex)
							return BuildExpressionTree(adaptor, expressionElements, startIndex, stopIndex, binaryOp, i);
					}

					TernaryOperator ternaryOp = opInfo as TernaryOperator;
					if (ternaryOp != null)
					{
						// No position check: CollapseCenters has put the stop token two entries
						// after the start.
						return BuildExpressionTree(adaptor, expressionElements, startIndex, stopIndex, ternaryOp, i, i + 2);
					}

					if (opInfo is UnaryGroupingOperator)
						throw new NotImplementedException();

					if (opInfo is GroupingOperator)
						throw new NotImplementedException();
				}
			}

			// Reached when no group has a fitting operator in this range, such as two operands
			// side by side.
			throw new NoViableAltException();
		}

		private Operator FindOperator(int type, out int group)
		{
			for (int i = 0; i < _operatorGroups.Length; i++)
			{
				Operator op;
				if (_operatorGroups[i].TryGetOperator(type, out op))
				{
					group = i;
					return op;
				}
			}

			group = -1;
			return null;
		}
	}
}
