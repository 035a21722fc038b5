CREATE VIEW ReceiptView AS
SELECT e.ReceiptNoID, e.ReceiptTypeID, e.ReceiptNumber, m.RecieptType, e.Name, e.ReceivedDate,
    convert(varchar(10), e.ReceivedDate, 103) AS RecDate, e.Amount, e.RecieverName, e.IsDeleted, e.EntryDateTime,
    convert(varchar(10), e.PoojaDate, 103) AS PoojaDate, convert(varchar(10), e.PoojaDateTo, 103) AS PoojaDateTo,
    e.PoojaDate AS poojadatefrom1, e.MobileNo, e.Address, e.EMailID, e.YearID, e.Remarks, e.PayMode, e.Whenn,
    e.items, e.TransactionID, e.TStatus, m.DateOf AS Yes, m.ImageNeeded, m.FooterText
FROM RecieptEntry e INNER JOIN ReceiptMaster m ON m.RecieptID = e.ReceiptTypeID
GO
CREATE VIEW RecieptImageVW AS
SELECT ReceiptNoID, ReceiptNumber, ImageID, ImageURL, ImageDetails FROM RecieptImages
GO
