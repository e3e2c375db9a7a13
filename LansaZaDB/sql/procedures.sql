-- LansaZaDB's own procedures (names from Configuration.cs), for MariaDB behind the SQL Server stand-in.
-- ZenriRix_GetRecordCountFromStoredProc runs another procedure and counts its rows, which MariaDB
-- can't do in SQL: the stand-in (stubs/SqlServer) answers that call itself.
DROP PROCEDURE IF EXISTS ZenriRix_CustomPaging;
DELIMITER //
-- First result set: the number of rows of @Query; second: the page that starts at @StartRecord (1-based).
CREATE PROCEDURE ZenriRix_CustomPaging(IN Query LONGTEXT, IN StartRecord INT, IN PageSize INT)
BEGIN
  SET @paging_count = CONCAT('SELECT COUNT(*) AS RecordCount FROM (', Query, ') AS [it]');
  PREPARE paging FROM @paging_count;
  EXECUTE paging;
  DEALLOCATE PREPARE paging;
  SET @paging_page = CONCAT(Query, ' LIMIT ? OFFSET ?');
  SET @paging_size = PageSize, @paging_skip = StartRecord - 1;
  PREPARE paging FROM @paging_page;
  EXECUTE paging USING @paging_size, @paging_skip;
  DEALLOCATE PREPARE paging;
END //
DELIMITER ;
