/*
 * Turns a parsed query, given as a stack of operator-item lists, into a tree of IQueryCondition
 * objects. The public build starts at the last (innermost) list and works outward. Each list is
 * folded into one condition, which is appended to the enclosing list as a CONDITION item, and the
 * outermost list's result is returned. The list overload arranges a list's items into one operator
 * tree by comparing isolation and priority against the current root. The item overload maps each
 * operator to its condition class, recursing into NOT, AND, OR and COMBINE. The stack passed in is
 * empty when the call returns.
 */
using DataSync.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataSync.RealDataSource.QueryCondition
{
    class QueryConditionFactory
    {
        public IQueryCondition build(LinkedList<LinkedList<OperatorItem>> operatorStack)
        {
            // An empty stack skips the loop, so the query matches everything.
            IQueryCondition iQueryCondition = new ConstantTrue();

            while (operatorStack.Count > 0)
            {
                LinkedList<OperatorItem> operatorList = operatorStack.Last();
                iQueryCondition = build(operatorList);
                operatorStack.RemoveLast();
                if (operatorStack.Count > 0)
                {
                    // Wrapping the finished inner condition as a CONDITION item lets the enclosing
                    // list treat it as one operand; the CONDITION case of the item overload
                    // unwraps it again.
                    operatorStack.Last().AddLast(new OperatorItem(OperatorItem.Operator.CONDITION, iQueryCondition));
                }
            }

            return iQueryCondition;
        }

        /// <summary>
        /// previousOperatorItem is the root of the tree being built and changes only when a new
        /// item takes the root as its operand. Example, with isolated x, y, z and operators P
        /// (priority 1) and Q (priority 2) in the order x P y Q z: P takes x, y is appended to P,
        /// and Q takes y from P and is appended in its place. z then goes into Q, because P's last
        /// operand is the non-isolated Q. The result is P(x, Q(y, z)).
        /// </summary>
        private IQueryCondition build(LinkedList<OperatorItem> operatorList)
        {
            OperatorItem previousOperatorItem = null;

            foreach (var operatorItem in operatorList)
            {
                if (previousOperatorItem == null)
                {
                    previousOperatorItem = operatorItem;
                    continue;
                }

                // A second isolated item in a row is dropped.
                if (previousOperatorItem.IsIsolated() && operatorItem.IsIsolated())
                {
                    continue;
                }

                //如果上一个是孤立的
                if (previousOperatorItem.IsIsolated() && !operatorItem.IsIsolated())
                {
                    operatorItem._operands.AddFirst(previousOperatorItem);
                    previousOperatorItem = operatorItem;
                }
                else if (!previousOperatorItem.IsIsolated() && operatorItem.IsIsolated())
                {
                    //如果当前是孤立的，并且上一个的最后一个操作数是一个表达式
                    if (previousOperatorItem._operands.Count > 0 && previousOperatorItem._operands.Last() is OperatorItem && !((OperatorItem)previousOperatorItem._operands.Last()).IsIsolated())
                    {
                        var lastOperand = previousOperatorItem._operands.Last() as OperatorItem;
                        lastOperand._operands.AddLast(operatorItem);
                    }
                    else
                    {
                        previousOperatorItem._operands.AddLast(operatorItem);
                    }
                }
                else if (previousOperatorItem.GetPriority() >= operatorItem.GetPriority() && operatorItem._operator != OperatorItem.Operator.NOT)
                {
                    //如果下一操作符优先级不高于当前操作符
                    operatorItem._operands.AddFirst(previousOperatorItem);
                    previousOperatorItem = operatorItem;
                }
                else if (previousOperatorItem.GetPriority() < operatorItem.GetPriority())
                {
                    // Higher priority binds tighter: the new operator takes the root's last
                    // operand as its own first operand and replaces it there, while the root stays
                    // unchanged.
                    operatorItem._operands.AddFirst(previousOperatorItem._operands.Last());
                    previousOperatorItem._operands.RemoveLast();
                    previousOperatorItem._operands.AddLast(operatorItem);
                }
            }

            return build(previousOperatorItem);
        }

        private IQueryCondition build(OperatorItem operatorItem)
        {
            switch (operatorItem._operator)
            {
                case OperatorItem.Operator.EQUALS:
                    // Comparison operators expect the property name as their first operand and the
                    // compared value as their second. A first operand that is not a string reaches
                    // the condition as null through the as cast.
                    return new Equals(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.UNEQUALS:
                    return new Unequals(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.LARGER_THAN:
                    return new LargerThan(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.LARGER_THAN_OR_EQUALS:
                    return new LargeThanOrEquals(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.LESS_THAN:
                    return new LessThan(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.LESS_THAN_OR_EQUALS:
                    return new LessThanOrEquals(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.LIKE:
                    return new Like(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.STARTING_WITH:
                    return new StartingWith(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.ENDING_WITH:
                    return new EndingWith(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.CONTAINING:
                    return new Containing(operatorItem._operands.ElementAt(0) as String, operatorItem._operands.ElementAt(1));

                case OperatorItem.Operator.BETWEEN:
                    // BETWEEN reads three operands: the property name and then the two bounds, in
                    // that order.
                    return new Between(
                        operatorItem._operands.ElementAt(0) as String,
                        operatorItem._operands.ElementAt(1), operatorItem._operands.ElementAt(2));

                case OperatorItem.Operator.NOT:

                    // The array is sized by the total operand count, but only OperatorItem
                    // operands are built. Any other operand leaves a null entry at the end.
                    var not_iQueryConditions = new IQueryCondition[operatorItem._operands.Count];
                    int not_icount = 0;
                    foreach (var operand in operatorItem._operands)
                    {
                        if (operand is OperatorItem)
                        {
                            var item = operand as OperatorItem;
                            not_iQueryConditions[not_icount++] = build(item);
                        }
                    }
                    return new Not(not_iQueryConditions);

                case OperatorItem.Operator.AND:

                    var and_iQueryConditions = new IQueryCondition[operatorItem._operands.Count];
                    int and_icount = 0;
                    foreach (var operand in operatorItem._operands)
                    {
                        if (operand is OperatorItem)
                        {
                            var item = operand as OperatorItem;
                            and_iQueryConditions[and_icount++] = build(item);
                        }
                    }
                    return new And(and_iQueryConditions);
                case OperatorItem.Operator.OR:
                    var or_iQueryConditions = new IQueryCondition[operatorItem._operands.Count];
                    int or_icount = 0;
                    foreach (var operand in operatorItem._operands)
                    {
                        if (operand is OperatorItem)
                        {
                            var item = operand as OperatorItem;
                            or_iQueryConditions[or_icount++] = build(item);
                        }
                    }
                    return new Or(or_iQueryConditions);
                case OperatorItem.Operator.COMBINE:
                    // An empty group yields a condition that always matches.
                    if (operatorItem._operands.Count == 0)
                    {
                        return new ConstantTrue();
                    }

                    // A non-empty COMBINE holds a nested item list as its first operand, which is
                    // folded by the list overload.
                    var comb_operatorItems = operatorItem._operands.ElementAt(0) as LinkedList<OperatorItem>;

                    return build(comb_operatorItems);
                case OperatorItem.Operator.CONDITION:
                    // Returns the condition already built and stored by the stack loop.
                    return operatorItem._operands.ElementAt(0) as IQueryCondition;
                default:
                    // Any operator not listed here yields a condition that never matches.
                    return new ConstantFalse();
            }
        }
    }
}
