/*
 * Describes one plugin registered on a template: the load stage it applies to, its position among
 * other plugins, and the assembly and class names that identify it;
 * BillDefinitionInfo.TemplatePlugs holds a list of them.
 */
using System;



namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 模板插件
    /// </summary>
    public class TemplatePlug
    {
        /// <summary>
        /// ListDataHeadLoadList ListDataBodyLoadList BillDataHeadLoad BillDataBodyLoad
        /// </summary>
        public string PlugType { get; set; }
        /// <summary>
        /// 顺序编号
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 程序集名称
        /// </summary>
        public string AssemblyName { get; set; }
        /// <summary>
        /// 类名称
        /// </summary>
        public string ClassName { get; set; }
        /// <summary>
        /// 程序ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Leaves every string null and Index at 0.
        /// </summary>
        public TemplatePlug()
        {

        }
    }

}
