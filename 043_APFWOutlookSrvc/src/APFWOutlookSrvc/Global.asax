<%@ Application Inherits="APFWOutlookSrvc.Global" Language="C#" %>
