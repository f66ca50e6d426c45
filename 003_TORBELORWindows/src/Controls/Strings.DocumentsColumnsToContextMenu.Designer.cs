namespace TORBELOR.Windows.Controls {
    internal partial class Strings {
        
        internal static string Documents_ColumnProperties_MeasureIn {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_MeasureIn", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_NextColumn {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_NextColumn", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_Percents {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_Percents", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_Pixels {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_Pixels", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_PreferredWidth {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_PreferredWidth", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_PreferredWidth_InvalidNumberMessage {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_PreferredWidth_InvalidNumberMessage", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_PreferredWidth_InvalidNumberMessageHeader {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_PreferredWidth_InvalidNumberMessageHeader", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_PreviousColumn {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_PreviousColumn", resourceCulture);
            }
        }
        
        internal static string Documents_ColumnProperties_Size {
            get {
                return ResourceManager.GetString("Documents_ColumnProperties_Size", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_AcceptAllRevisionsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_AcceptAllRevisionsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_AcceptRevisionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_AcceptRevisionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_BaselineAlignmentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_BaselineAlignmentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_BoldCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_BoldCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeAllFieldsDisplayModeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeAllFieldsDisplayModeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeBibliographicStyleCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeBibliographicStyleCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeDocumentIsStrictLineBreakingRuleEnabled_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeDocumentIsStrictLineBreakingRuleEnabled_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeDocumentLineBreakingRuleLanguage_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeDocumentLineBreakingRuleLanguage_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeDocumentNoLineBreaksAfterRule_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeDocumentNoLineBreaksAfterRule_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeDocumentNoLineBreaksBeforeRule_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeDocumentNoLineBreaksBeforeRule_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeFieldDisplayModeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeFieldDisplayModeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeFooterCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeFooterCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeHeaderCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeHeaderCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeParagraphFlowDirectionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeParagraphFlowDirectionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeSpanStyleCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeSpanStyleCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableBordersCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableBordersCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableColumnsLayoutModeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableColumnsLayoutModeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableFlowDirectionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableFlowDirectionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableGridColumnWidthCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableGridColumnWidthCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableHorizontalAlignment {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableHorizontalAlignment", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTablePreferredWidthCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTablePreferredWidthCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTableRowHeightCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTableRowHeightCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeTag_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeTag_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ChangeWatermarkCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ChangeWatermarkCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ClearAllCellBordersInTableCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ClearAllCellBordersInTableCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ClearAllFormattingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ClearAllFormattingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ClearFormattingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ClearFormattingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ClearSelectedCellBordersCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ClearSelectedCellBordersCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ContinueNumberingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ContinueNumberingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DecrementFontSizeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DecrementFontSizeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DecrementParagraphLeftIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DecrementParagraphLeftIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteAllCommentsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteAllCommentsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteBookmarkCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteBookmarkCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteCodeBlockCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteCodeBlockCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteCommentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteCommentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeletePermissionRangeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeletePermissionRangeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteReadOnlyRangeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteReadOnlyRangeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteTableColumnCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteTableColumnCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_DeleteTableCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_DeleteTableCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_EndnoteCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_EndnoteCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_FontFamilyCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_FontFamilyCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_FontSizeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_FontSizeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_FootnoteCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_FootnoteCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ImageResizeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ImageResizeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ImageRotateCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ImageRotateCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_IncrementFontSizeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_IncrementFontSizeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_IncrementParagraphLeftIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_IncrementParagraphLeftIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertBookmarkCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertBookmarkCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertCaptionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertCaptionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertCodeBlockCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertCodeBlockCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertCommentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertCommentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertCrossReferenceCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertCrossReferenceCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertCustomAnnotationRangeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertCustomAnnotationRangeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertEndnoteCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertEndnoteCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertFieldCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertFieldCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertFootnoteCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertFootnoteCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertHyperlinkCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertHyperlinkCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertPermissionRangeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertPermissionRangeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertSectionBreak_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertSectionBreak_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertSubDocumentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertSubDocumentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableColumnCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableColumnCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableColumnToTheLeftCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableColumnToTheLeftCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableColumnToTheRightCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableColumnToTheRightCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableRowAboveCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableRowAboveCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableRowBelowCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableRowBelowCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTableRowCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTableRowCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_InsertTextCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_InsertTextCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ItalicCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ItalicCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_LinkFooterCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_LinkFooterCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_LinkHeaderCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_LinkHeaderCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ListCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ListCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_MergeTableCellsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_MergeTableCellsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_MoveSelectionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_MoveSelectionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphBackgroundCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphBackgroundCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphChangeStyleCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphChangeStyleCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphFirstLineIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphFirstLineIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphFormattingCompositeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphFormattingCompositeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphHangingIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphHangingIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphIsLineBreakingRuleEnabledCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphIsLineBreakingRuleEnabledCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphLeftIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphLeftIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphLineSpacingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphLineSpacingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphLineSpacingTypeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphLineSpacingTypeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphRightIndentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphRightIndentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphSpacingAfterCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphSpacingAfterCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_ParagraphSpacingBeforeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_ParagraphSpacingBeforeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_RejectAllRevisionsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_RejectAllRevisionsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_RejectRevisionCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_RejectRevisionCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_RemoveHyperlinkCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_RemoveHyperlinkCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_RestartNumberingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_RestartNumberingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangeDifferentEvenAndOddPagesHeaderFooterCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangeDifferentEvenAndOddPagesHeaderFooterCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangeDifferentFirstPageHeaderFooterCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangeDifferentFirstPageHeaderFooterCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangeFooterBottomMarginCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangeFooterBottomMarginCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangeHeaderTopMarginCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangeHeaderTopMarginCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangeMarginCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangeMarginCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangePageOrientationCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangePageOrientationCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SectionChangePageSizeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SectionChangePageSizeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_SetNumberingValueCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_SetNumberingValueCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_StrikethroughCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_StrikethroughCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_StyleNameCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_StyleNameCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableCellBackgroundCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableCellBackgroundCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableCellBordersCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableCellBordersCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableCellContentAlignmentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableCellContentAlignmentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableCellPaddingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableCellPaddingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableCellSpacingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableCellSpacingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TableDefaultCellPaddingCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TableDefaultCellPaddingCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TablePropertiesCompositeCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TablePropertiesCompositeCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TabStopsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TabStopsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TextAlignmentCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TextAlignmentCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TextBackColorCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TextBackColorCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_TextForeColorCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_TextForeColorCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_UnderlineColorCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_UnderlineColorCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_UnderlineCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_UnderlineCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_UpdateAllCaptionsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_UpdateAllCaptionsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_UpdateAllFieldsCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_UpdateAllFieldsCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_Commands_UpdateFieldCommand_Name {
            get {
                return ResourceManager.GetString("Documents_Commands_UpdateFieldCommand_Name", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Clipboard_Copy {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Clipboard_Copy", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Clipboard_Cut {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Clipboard_Cut", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Clipboard_Paste {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Clipboard_Paste", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_CodeBlock_Delete {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_CodeBlock_Delete", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_CodeBlock_Edit {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_CodeBlock_Edit", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Field_ToggleFieldCodes {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Field_ToggleFieldCodes", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Field_UpdateField {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Field_UpdateField", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_BehindText {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_BehindText", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_InFrontOfText {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_InFrontOfText", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_InLineWithText {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_InLineWithText", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_MoreLayoutOptions {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_MoreLayoutOptions", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_Square {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_Square", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_TextWrapping {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_TextWrapping", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_FloatingBlock_TopAndBottom {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_FloatingBlock_TopAndBottom", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_HeaderFooter_EditFooter {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_HeaderFooter_EditFooter", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_HeaderFooter_EditHeader {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_HeaderFooter_EditHeader", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_CopyHyperlink {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_CopyHyperlink", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_OpenHyperlink {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_OpenHyperlink", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_RemoveHyperlink {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_RemoveHyperlink", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_SelectHyperlink {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_SelectHyperlink", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_ShowEditHyperlinkPropertiesDialog {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_ShowEditHyperlinkPropertiesDialog", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Hyperlink_ShowHyperlinkPropertiesDialog {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Hyperlink_ShowHyperlinkPropertiesDialog", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Image_EditImage {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Image_EditImage", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Image_InsertCaption {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Image_InsertCaption", resourceCulture);
            }
        }
        
        internal static string Documents_ContextMenu_Lists_ContinueNumbering {
            get {
                return ResourceManager.GetString("Documents_ContextMenu_Lists_ContinueNumbering", resourceCulture);
            }
        }
    }
}
