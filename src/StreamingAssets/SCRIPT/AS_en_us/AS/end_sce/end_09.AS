Ending 09
end()
