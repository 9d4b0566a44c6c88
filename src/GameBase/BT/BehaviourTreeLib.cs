/*
 * Turns behaviour-tree XML into a node tree by mapping each element name to a parser function.
 * ParseBehaviourTreeFromXML finds the root element and hands it to ParseNode. ParseNode calls the
 * matching parser while the reader sits on the start tag, then recurses into child elements and
 * attaches each result with AddChild in document order. Subclasses add element names through
 * AddNodeParser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameBase.BT {
    public class BehaviourTreeLib<T> {
        /// <summary>
        /// Maps an element name to a function that builds the node from the reader positioned on
        /// that element's start tag.
        /// </summary>
        private Dictionary<string, Func<XmlReader, string, Node<T>>> _nodeParserDic;

        /// <summary>
        /// Registers the built-in element names; a subclass that registers one of these names again
        /// gets an exception from AddNodeParser.
        /// </summary>
        public BehaviourTreeLib() {
            _nodeParserDic = new Dictionary<string, Func<XmlReader, string, Node<T>>>();

            AddNodeParser("simple_action", (XmlReader xml, string xmlMark) => {
                return new Actions.SimpleAction<T>(xml["desc"]);
            });
            AddNodeParser("pause", (XmlReader xml, string xmlMark) => {
                // A missing or empty time attribute switches to the random range form, which then
                // needs both time_min and time_max.
                if (string.IsNullOrEmpty(xml["time"])) {
                    return new Actions.Pause<T>(float.Parse(xml["time_min"]), float.Parse(xml["time_max"]));
                }
                return new Actions.Pause<T>(float.Parse(xml["time"]));
            });

            // Zero in either count disables that threshold inside Parallel.
            AddNodeParser("parallel", (XmlReader xml, string xmlMark) => {
                return new Composites.Parallel<T>(uint.Parse(xml["need_success_num"]), uint.Parse(xml["need_failure_num"]));
            });
            AddNodeParser("random_selector", (XmlReader xml, string xmlMark) => {
                return new Composites.RandomSelector<T>();
            });
            AddNodeParser("random_sequence", (XmlReader xml, string xmlMark) => {
                return new Composites.RandomSequence<T>();
            });
            AddNodeParser("selector", (XmlReader xml, string xmlMark) => {
                return new Composites.Selector<T>();
            });
            AddNodeParser("sequence", (XmlReader xml, string xmlMark) => {
                return new Composites.Sequence<T>();
            });

            AddNodeParser("func_condition", (XmlReader xml, string xmlMark) => {
                return new Conditions.FuncCondition<T>(null);
            });
            AddNodeParser("condition_once", (XmlReader xml, string xmlMark) => {
                return new Conditions.ConditionOnce<T>();
            });
            AddNodeParser("condition_per_update", (XmlReader xml, string xmlMark) => {
                return new Conditions.ConditionPerUpdate<T>();
            });

            AddNodeParser("inverter", (XmlReader xml, string xmlMark) => {
                return new Decorators.Inverter<T>();
            });
            AddNodeParser("random", (XmlReader xml, string xmlMark) => {
                return new Decorators.Random<T>(byte.Parse(xml["odds"]));
            });
            AddNodeParser("repeater", (XmlReader xml, string xmlMark) => {
                return new Decorators.Repeater<T>(uint.Parse(xml["loop"]));
            });
            AddNodeParser("return_failure", (XmlReader xml, string xmlMark) => {
                return new Decorators.ReturnFailure<T>();
            });
            AddNodeParser("return_success", (XmlReader xml, string xmlMark) => {
                return new Decorators.ReturnSuccess<T>();
            });
            AddNodeParser("root", (XmlReader xml, string xmlMark) => {
                return new Decorators.Root<T>();
            });
        }

        /// <summary>
        /// 添加节点解析器，可以将独有的节点在树解析的过程中自定义进行解析
        /// </summary>
        /// <param name="xmlMark">节点xml类型</param>
        /// <param name="nodeParser">根据xmlMark与xmlReader 生成对应具体类型Node</param>
        protected void AddNodeParser(string xmlMark, Func<XmlReader, string, Node<T>> nodeParser) {
            // Names are unique: a second registration for the same mark throws rather than
            // replacing the first.
            if (_nodeParserDic.ContainsKey(xmlMark)) {
                throw new Exception(string.Format("The xml mark {0} is registered. please rename", xmlMark));
            }

            _nodeParserDic.Add(xmlMark, nodeParser);
        }

        /// <summary>
        /// 从xml内容生成行为树
        /// </summary>
        public Decorators.Root<T> ParseBehaviourTreeFromXML(string xmlStr) {
            // Null or empty input returns null instead of throwing the missing-root exception
            // below.
            if (string.IsNullOrEmpty(xmlStr)) {
                return null;
            }

            // Drops a leading U+FEFF byte order mark character before the text reaches XmlReader.
            if (xmlStr[0] == 65279) {
                xmlStr = xmlStr.Substring(1);
            }

            Decorators.Root<T> root = null;
            using (StringReader reader = new StringReader(xmlStr)) {
                using (XmlReader xml = XmlReader.Create(reader)) {
                    while (xml.Read()) {
                        if (xml.NodeType == XmlNodeType.Element) {
                            // Only elements named root start a tree; ParseNode consumes the whole
                            // root subtree, so the outer loop resumes after its end tag.
                            if (xml.Name == "root") {
                                root = ParseNode(xml, xml.Name) as Decorators.Root<T>;
                            }
                        }
                    }
                }
            }

            // Also reached when the root parser returns something that is not a Root, since the as
            // cast then yields null.
            if (root == null) {
                throw new Exception("行为树中必须从root节点开始，并且只能有一个");
            }

            return root;
        }

        /// <summary>
        /// 解析当前的xml.根据xml.Name解析为对应类型的节点
        /// </summary>
        /// <param name="xml">xml数据</param>
        /// <param name="xmlMark">当前xml节点类型</param>
        /// <returns>解析出来的node</returns>
        private Node<T> ParseNode(XmlReader xml, string xmlMark) {
            Func<XmlReader, string, Node<T>> nodeParser;
            if (!_nodeParserDic.TryGetValue(xmlMark, out nodeParser)) {
                throw new Exception("找不到节点类型xmlMark:" + xmlMark);
            }

            // Attributes must be read now, before the reader moves on to child nodes.
            var node = nodeParser(xml, xmlMark);
            // A self-closing element has no end tag, so reading further would swallow its siblings
            // as children.
            if (xml.IsEmptyElement) {
                return node;
            }

            Node<T> child;
            // Children are parsed recursively until this element's end tag; a nested element with
            // the same name consumes its own end tag in the recursive call, so the break matches
            // this element. Example: <sequence><pause time="1"/><selector></selector></sequence>
            // gives a Sequence whose children are the Pause and then the Selector.
            while (xml.Read()) {
                if (xml.NodeType == XmlNodeType.Element) {
                    child = ParseNode(xml, xml.Name);
                    node.AddChild(child);
                } else if (xml.NodeType == XmlNodeType.EndElement && xml.Name == xmlMark) {
                    break;
                }
            }
            return node;
        }
    }
}
