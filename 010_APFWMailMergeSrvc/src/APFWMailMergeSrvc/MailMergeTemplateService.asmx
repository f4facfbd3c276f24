<%@ WebService Language="C#" Class="APFWMailMergeSrvc.MailMergeTemplateService" %>
