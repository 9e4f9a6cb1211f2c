<%@ Application Codebehind="Global.cs" Inherits="RENVATEC.Spa.MvcApplication" Language="C#" %>
