/*
 * Turns a fluent chain of calls such as Equals(...).And().Not().LessThan(...) into an
 * IQueryCondition. Each call becomes an OperatorItem, and AppendToStack folds it into the current
 * bracket level according to the last item there. Connectives absorb the conditions that follow
 * them, and adjacent conditions with no connective between them are joined by OR. BracketStart
 * opens a new level and BracketEnd folds it into its parent as one COMBINE item. Build hands all
 * levels to QueryConditionFactory and then resets, so one builder can produce several conditions
 * in turn.
 */
using DataSync.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataSync.RealDataSource.QueryCondition
{
    public class QueryConditionBuilder
    {
        /// <summary>
        /// Holds one entry per open bracket. The first entry is the outermost level, and Init
        /// guarantees at least one.
        /// </summary>
        private LinkedList<LinkedList<OperatorItem>> _operatorStack = new LinkedList<LinkedList<OperatorItem>>();
        /// <summary>
        /// Always the last entry of _operatorStack; every append goes here.
        /// </summary>
        private LinkedList<OperatorItem> _operatorStackTop = new LinkedList<OperatorItem>();

        public QueryConditionBuilder()
        {
            Init();
        }

        /// <summary>
        /// Makes a fresh empty level the current one. Items added before the matching BracketEnd go
        /// only there.
        /// </summary>
        public QueryConditionBuilder BracketStart()
        {
            LinkedList<OperatorItem> newTop = new LinkedList<OperatorItem>();
            _operatorStackTop = newTop;
            _operatorStack.AddLast(newTop);

            return this;
        }

        public QueryConditionBuilder BracketEnd()
        {
            // The COMBINE item keeps a reference to the finished level as its single operand.
            OperatorItem op = new OperatorItem(OperatorItem.Operator.COMBINE, _operatorStackTop);
            // The outermost level has no parent, so an unmatched BracketEnd changes nothing and
            // the new item is dropped.
            if (_operatorStack.Count > 1)
            {
                _operatorStack.RemoveLast();
                _operatorStackTop = _operatorStack.Last();
                // The bracket is appended to the parent like a plain condition, so And() or
                // another condition after it is folded the same way.
                AppendToStack(op);
            }

            return this;
        }

        public QueryConditionBuilder Equals(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.EQUALS, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Unequals(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.UNEQUALS, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder LargerThan(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.LARGER_THAN, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder LargerThanOrEquals(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.LARGER_THAN_OR_EQUALS, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder LessThan(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.LESS_THAN, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder LessThanOrEquals(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.LESS_THAN_OR_EQUALS, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Like(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.LIKE, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder StartingWith(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.STARTING_WITH, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder EndingWith(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.ENDING_WITH, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Containing(string property, object operand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.CONTAINING, property, operand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Between(string property, object beginOperand, object endOperand)
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.BETWEEN, property, beginOperand, endOperand);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder And()
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.AND);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Or()
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.OR);
            AppendToStack(item);
            return this;
        }

        public QueryConditionBuilder Not()
        {
            OperatorItem item = new OperatorItem(OperatorItem.Operator.NOT);
            AppendToStack(item);
            return this;
        }

        /// <summary>
        /// Brackets left open are not closed here; every level still on the stack goes to the
        /// factory.
        /// </summary>
        public IQueryCondition Build()
        {
            IQueryCondition qc = new QueryConditionFactory().build(_operatorStack);
            // Init empties the same list object the factory received, so the returned condition
            // must not rely on that list afterwards.
            Init();
            return qc;
        }

        private void Init()
        {
            _operatorStack.Clear();
            // Re-creates the outermost level so the builder is ready for a new chain.
            BracketStart();
        }

        private void AppendToStack(OperatorItem item)
        {
            // On an empty level a leading And() or Or() is dropped, since there is nothing for it
            // to join. A condition or Not() becomes the first item.
            if (_operatorStackTop.Count() == 0)
            {
                if (item._operator == OperatorItem.Operator.AND || item._operator == OperatorItem.Operator.OR)
                {
                    return;
                }
                _operatorStackTop.AddLast(item);
                return;
            }
            OperatorItem lastItem = _operatorStackTop.Last();
            // What happens next depends on the last item. An open AND, OR or NOT takes the new
            // item in, while a plain condition or a closed bracket is handled by
            // AppendToOtherStack.
            switch (lastItem._operator)
            {
                case OperatorItem.Operator.AND:
                    AppendToAndStack(item);
                    break;
                case OperatorItem.Operator.OR:
                    AppendToOrStack(item);
                    break;
                case OperatorItem.Operator.NOT:
                    AppendToNotStack(item);
                    break;
                default:
                    AppendToOtherStack(item);
                    break;
            }
        }

        /// <summary>
        /// The last item is an AND. Trace Equals(a).And().Equals(b).And().Equals(c): the first And
        /// wraps a into AND(a), and b joins it as AND(a, b). The second And adds an empty AND. Then
        /// c removes that empty AND and joins the first, leaving AND(a, b, c).
        /// </summary>
        private void AppendToAndStack(OperatorItem item)
        {
            switch (item._operator)
            {
                case OperatorItem.Operator.AND:
                    // A second And() right after an empty AND is ignored. After a filled AND it
                    // opens a new empty one.
                    if (_operatorStackTop.Last()._operands.Count > 0)
                    {
                        _operatorStackTop.AddLast(item);
                    }
                    else
                    {
                        return;
                    }
                    break;
                case OperatorItem.Operator.OR:
                    // An empty AND means the And() had nothing after it yet, so the later Or()
                    // replaces it.
                    if (_operatorStackTop.Last()._operands.Count == 0)
                    {
                        _operatorStackTop.RemoveLast();
                    }
                    _operatorStackTop.AddLast(item);
                    break;
                case OperatorItem.Operator.NOT:
                    OperatorItem lastItem = _operatorStackTop.Last();
                    // While the AND holds at most one operand the NOT is added directly. Once it
                    // holds two or more, an empty OR is placed before the NOT.
                    if (lastItem._operands.Count <= 1)
                    {
                        _operatorStackTop.AddLast(item);
                    }
                    else
                    {
                        _operatorStackTop.AddLast(new OperatorItem(OperatorItem.Operator.OR));
                        _operatorStackTop.AddLast(item);
                    }
                    break;
                default:
                    OperatorItem top = (_operatorStackTop.Count() == 0) ? null : _operatorStackTop.Last();
                    // The condition joins the last AND when that AND is still empty, or when it
                    // holds its single left operand on a level with no other items.
                    if (top != null && (top._operands.Count == 0 || (top._operands.Count == 1 && _operatorStackTop.Count == 1)))
                    {
                        // Two AND items in a row collapse into the earlier one, as in the trace
                        // above.
                        if (_operatorStackTop.Count > 1 && _operatorStackTop.ElementAt(_operatorStackTop.Count - 2)._operator == OperatorItem.Operator.AND)
                        {
                            _operatorStackTop.RemoveLast();
                            top = _operatorStackTop.Last();
                        }
                        top._operands.AddLast(item);
                    }
                    else
                    {
                        // Otherwise the condition starts a new OR. For example,
                        // Equals(a).And().Equals(b).Equals(c) gives AND(a, b) followed by OR(c).
                        _operatorStackTop.AddLast(new OperatorItem(OperatorItem.Operator.OR, item));
                    }
                    break;
            }
        }

        /// <summary>
        /// The last item is an OR. Equals(a).Or().Equals(b) gives OR(a, b) here, and further
        /// conditions without a connective are added to the same OR.
        /// </summary>
        private void AppendToOrStack(OperatorItem item)
        {
            switch (item._operator)
            {
                case OperatorItem.Operator.AND:
                    // An empty OR left by a preceding Or() is replaced by the AND, so the later
                    // connective wins.
                    if (_operatorStackTop.Last()._operands.Count == 0)
                    {
                        _operatorStackTop.RemoveLast();
                    }
                    _operatorStackTop.AddLast(item);
                    break;
                case OperatorItem.Operator.NOT:
                    _operatorStackTop.AddLast(item);
                    break;
                case OperatorItem.Operator.OR:
                    // Repeated Or() calls are ignored.
                    break;
                default:
                    _operatorStackTop.Last()._operands.AddLast(item);
                    break;
            }
        }

        /// <summary>
        /// The last item is a NOT. Equals(a) after Not() becomes NOT(a). And() and Or() at this
        /// point are ignored, so Not().Equals(a).And().Equals(b) yields NOT(a) followed by OR(b).
        /// </summary>
        private void AppendToNotStack(OperatorItem item)
        {
            switch (item._operator)
            {
                case OperatorItem.Operator.NOT:
                    // Not().Not() leaves a single empty NOT rather than cancelling out. A new NOT
                    // is added only once the last one holds an operand.
                    if (_operatorStackTop.Last()._operands.Count > 0)
                    {
                        _operatorStackTop.AddLast(item);
                    }
                    else
                    {
                        return;
                    }
                    break;
                case OperatorItem.Operator.AND:
                    break;
                case OperatorItem.Operator.OR:
                    break;
                default:
                    OperatorItem top = _operatorStackTop.Last();
                    if (top._operands.Count == 0)
                    {
                        // Successive negations merge: Not().Equals(a).Not().Equals(b) removes the
                        // second, empty NOT and adds b to the first, giving one NOT holding a and
                        // b.
                        if (_operatorStackTop.Count > 1 && _operatorStackTop.ElementAt(_operatorStackTop.Count - 2)._operator == OperatorItem.Operator.NOT)
                        {
                            _operatorStackTop.RemoveLast();
                            top = _operatorStackTop.Last();
                        }
                        top._operands.AddLast(item);
                    }
                    else
                    {
                        _operatorStackTop.AddLast(new OperatorItem(OperatorItem.Operator.OR, item));
                    }
                    break;
            }
        }

        /// <summary>
        /// The last item is a plain condition or a closed bracket.
        /// </summary>
        private void AppendToOtherStack(OperatorItem item)
        {
            switch (item._operator)
            {
                case OperatorItem.Operator.AND:
                    // And() and Or() take that item as their first operand and replace it, so
                    // Equals(a).And() leaves AND(a) waiting for its right side.
                    OperatorItem lastItem = _operatorStackTop.Last();
                    item._operands.AddFirst(lastItem);
                    _operatorStackTop.RemoveLast();
                    _operatorStackTop.AddLast(item);
                    break;
                case OperatorItem.Operator.OR:
                    OperatorItem lastItem2 = _operatorStackTop.Last();
                    item._operands.AddFirst(lastItem2);
                    _operatorStackTop.RemoveLast();
                    _operatorStackTop.AddLast(item);
                    break;
                case OperatorItem.Operator.NOT:
                    // A NOT after a condition is preceded by an empty OR on the level.
                    _operatorStackTop.AddLast(new OperatorItem(OperatorItem.Operator.OR));
                    _operatorStackTop.AddLast(item);
                    break;
                default:
                    // Two conditions with no connective between them are joined by OR, so
                    // Equals(a).Equals(b) becomes OR(a, b).
                    OperatorItem lastItem3 = _operatorStackTop.Last();
                    OperatorItem newItem = new OperatorItem(OperatorItem.Operator.OR, lastItem3, item);
                    _operatorStackTop.RemoveLast();
                    _operatorStackTop.AddLast(newItem);
                    break;
            }
        }
    }
}
