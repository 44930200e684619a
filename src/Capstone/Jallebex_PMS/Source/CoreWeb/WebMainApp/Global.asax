<%@ Application Inherits="WebMainApp.MvcApplication" Language="C#" %>
