/*
 * Intermediate node that QueryConditionBuilder stores while a condition is written call by call:
 * an operator tag plus an ordered list of operands. GetPriority and IsIsolated classify the tag. A
 * NOT counts as isolated only once it holds an operand.
 */
using DataSync.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataSync.RealDataSource.QueryCondition
{
    class OperatorItem
    {
        public enum Operator
        {
            EQUALS = 0,
            LARGER_THAN = 1,
            LESS_THAN = 2,
            LARGER_THAN_OR_EQUALS = 3,
            LESS_THAN_OR_EQUALS = 4,
            UNEQUALS = 5,
            AND = 6,
            OR = 7,
            NOT = 8,
            LIKE = 9,
            STARTING_WITH = 10,
            ENDING_WITH = 11,
            CONTAINING = 12,
            BETWEEN = 13,
            COMBINE = 14,
            CONDITION = 15,
        }

        /// <summary>
        /// Starts as EQUALS (0), but the constructor always overwrites it.
        /// </summary>
        public Operator _operator = 0;
        /// <summary>
        /// For comparison kinds the builder stores the property name followed by one value, or two
        /// for BETWEEN. AND, OR and NOT hold child items. COMBINE holds a whole bracket level as
        /// one LinkedList operand.
        /// </summary>
        public LinkedList<object> _operands = new LinkedList<object>();

        public OperatorItem(Operator optor, params object[] operands)
        {
            _operator = optor;
            foreach (object operand in operands)
            {
                _operands.AddLast(operand);
            }
        }

        /// <summary>
        /// The ranks follow the usual order: comparisons, BETWEEN, COMBINE and CONDITION get 5, NOT
        /// 4, AND 3, OR 2. STARTING_WITH, ENDING_WITH and CONTAINING have no case and get 0.
        /// </summary>
        public int GetPriority()
        {
            switch (_operator)
            {
                case Operator.EQUALS:
                case Operator.LARGER_THAN:
                case Operator.LESS_THAN:
                case Operator.LARGER_THAN_OR_EQUALS:
                case Operator.LESS_THAN_OR_EQUALS:
                case Operator.UNEQUALS:
                case Operator.LIKE:
                case Operator.BETWEEN:
                case Operator.COMBINE:
                case Operator.CONDITION:
                    return 5;
                case Operator.NOT:
                    return 4;
                case Operator.AND:
                    return 3;
                case Operator.OR:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only AND, OR and a NOT without operands return false. The string-match kinds that have
        /// no case fall to the default and return true.
        /// </summary>
        public bool IsIsolated()
        {
            switch (_operator)
            {
                case Operator.EQUALS:
                case Operator.LARGER_THAN:
                case Operator.LESS_THAN:
                case Operator.LARGER_THAN_OR_EQUALS:
                case Operator.LESS_THAN_OR_EQUALS:
                case Operator.UNEQUALS:
                case Operator.LIKE:
                case Operator.BETWEEN:
                case Operator.COMBINE:
                case Operator.CONDITION:
                    return true;
                case Operator.AND:
                case Operator.OR:
                    return false;
                case Operator.NOT:
                    return (_operands.Count() == 0) ? false : true;
                default:
                    return true;
            }
        }
    }
}
