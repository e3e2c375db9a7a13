DELETE FROM [User_Activity]; DELETE FROM [User]; DELETE FROM [Fitter]; DELETE FROM [ProcessType]; DELETE FROM [Order];
DELETE FROM [OrderDetail]; DELETE FROM [SerialDetail]; DELETE FROM [BoxBlind]; DELETE FROM [BoxBlindBatch];
DELETE FROM [PickListValidation]; DELETE FROM [ProcessTransaction]; DELETE FROM [QualityCheck];
UPDATE [Version_Velronix] SET [version] = 1004, [BuildNo] = 0; UPDATE [Parameter2] SET [IsEnablePasswordExpiry] = 0; UPDATE [Parameter5] SET [IsMandatoryPickListBatchNoScan] = 0, [IsBoxBlindBatchNoValidation] = 0;
INSERT INTO [User] ([id], [login], [pwd], [company_id], [IsDisabled], [PasswordExpiryDate], [permissions]) VALUES
  (1, 'op', 'pass', 1, 0, NULL, '11011'), (2, 'off', 'pass', 1, 1, NULL, '11111'), (3, 'old', 'pass', 1, 0, '2020-01-01', '11111'),
  (4, 'busy', 'pass', 1, 0, NULL, '11111'), (5, 'here', 'pass', 1, 0, '2999-01-01', '10000'), (6, 'hashed', '70617373', 1, 0, NULL, '11111');
INSERT INTO [User_Activity] ([user_id], [ComputerName], [LoginTime], [LastActivity]) VALUES
  (4, 'OtherDevice', NOW(), NOW()), (5, 'ThisDevice', NOW(), NOW());
INSERT INTO [Fitter] ([ID], [name], [barcode], [company_id], [IsActive], [IsAuthorise], [IsProduction], [IsDelivery], [IsOperator], [IsQuality]) VALUES
  (1, 'Ann', 101, 1, 1, 1, 1, 0, 0, 1), (2, 'Bob', 102, 1, 1, 0, 0, 1, 1, 0), (3, 'Cid', 103, 1, 0, 1, 1, 1, 1, 1), (4, 'Dee', 104, 1, 1, 0, 1, 0, 0, 0);
INSERT INTO [ProcessType] ([ID], [description], [barcode], [company_id], [IsActive], [type], [isMisc], [NumberOfMinutes]) VALUES
  (1, 'Cutting', 201, 1, 1, NULL, 0, NULL), (2, 'Assembly WIP', 202, 1, 1, 1, 0, NULL), (3, 'Finishing', 203, 1, 1, 2, 0, NULL),
  (4, 'Cleaning', 204, 1, 1, NULL, 1, 15), (5, 'Retired', 205, 1, 0, NULL, 0, NULL);
INSERT INTO [Order] ([ID], [order_id], [company_id]) VALUES (1, 5001, 1), (2, 5002, 1);
INSERT INTO [OrderDetail] ([id], [order_id], [BoxBlindCode]) VALUES (1001, 1, 'FAB1'), (1002, 1, 'FAB1'), (1003, 1, NULL), (1004, 2, NULL);
INSERT INTO [SerialDetail] ([ID], [OrderDetail_id]) VALUES (2001, 1002), (2002, 1002), (1003, 1002);
INSERT INTO [BoxBlind] ([Code], [Barcode], [CompanyID]) VALUES ('FAB1', 'B100', 1), ('FAB2', 'B200', 1);
INSERT INTO [BoxBlindBatch] ([ID], [FabricCode], [BatchNo], [CompanyID]) VALUES (1, 'FAB1', 'L1', 1);
