<%@ WebService Language="C#" Class="APFWOutlookSrvc.APFWHistoryService" %>
